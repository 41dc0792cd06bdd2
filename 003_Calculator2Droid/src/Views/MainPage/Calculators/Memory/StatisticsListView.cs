/*
 * A vertical RecyclerView for the statistics list, with no swipe handling; both constructors set a
 * linear layout manager, and BindTo attaches an adapter over the given view model, which this view
 * disposes with itself.
 */
using Android.Content;
using Android.Util;
using Calculator2.Views.MainPage.Calculators.Memory;
using AndroidX.RecyclerView.Widget;

namespace Calculator2.Droid.Views.MainPage.Calculators.Memory
{
    internal sealed class StatisticsListView : RecyclerView
    {
        private StatisticsListAdapter _adapter;

        public StatisticsListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialise();
        }

        public StatisticsListView(Context context)
            : base(context)
        {
            Initialise();
        }

        private void Initialise()
        {
            using (LinearLayoutManager layoutManager = new LinearLayoutManager(Context))
            {
                SetLayoutManager(layoutManager);
            }
        }

        public void BindTo(StatisticsViewModel viewModel)
        {
            // The adapter owns the refresh subscription, so disposing this view is what ends it.
            _adapter = new StatisticsListAdapter(viewModel);
            SetAdapter(_adapter);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _adapter?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
