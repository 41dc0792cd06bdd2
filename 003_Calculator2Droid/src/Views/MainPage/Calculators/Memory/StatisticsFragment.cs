/*
 * Shows the statistics list as a fragment, building a StatisticsListView in code rather than from
 * a layout and binding it to the statistics view model of the parent fragment.
 */
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;

namespace Calculator2.Droid.Views.MainPage.Calculators.Memory
{
    internal sealed class StatisticsFragment : Fragment
    {
        private StatisticsListView _statisticsListView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _statisticsListView = new StatisticsListView(ParentFragment.Context);
            // Requires a parent fragment implementing IMemoryFragmentParent, the same contract the
            // memory fragment relies on.
            _statisticsListView.BindTo(((IMemoryFragmentParent) ParentFragment).StatisticsViewModel);

            return _statisticsListView;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _statisticsListView?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
