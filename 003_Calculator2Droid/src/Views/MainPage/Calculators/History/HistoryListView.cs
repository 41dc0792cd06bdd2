/*
 * Hosts the history list as a vertical RecyclerView. The constructor installs a
 * LinearLayoutManager. BindTo must run before the list shows anything: it creates the adapter for
 * the view model and attaches a swipe helper whose swiped action forwards the row position to the
 * adapter's OnItemDismiss.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using AndroidX.RecyclerView.Widget;
using Calculator2.Droid.Helpers;
using Calculator2.Views.MainPage.Calculators.History;

namespace Calculator2.Droid.Views.MainPage.Calculators.History
{
    sealed class HistoryListView : RecyclerView
    {
        HistoryListAdapter _adapter;
        SwipeToDismissCallback _callback;

        public HistoryListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Disposing only drops the C# wrapper; the RecyclerView still holds the Java-side
            // layout manager.
            using (var layoutManager = new LinearLayoutManager(Context))
            {
                SetLayoutManager(layoutManager);
            }
        }

        public void BindTo(HistoryViewModel historyViewModel)
        {
            _adapter = new HistoryListAdapter(historyViewModel);
            SetAdapter(_adapter);

            _callback = new SwipeToDismissCallback();
            _callback.SetItemSwipedAction(_adapter.OnItemDismiss);
            // As with the layout manager, the helper keeps working after its wrapper is disposed,
            // because attaching links it to this view on the Java side.
            using (var itemTouchHelper = new ItemTouchHelper(_callback))
            {
                itemTouchHelper.AttachToRecyclerView(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Both fields stay null if BindTo never ran, hence the null-conditional calls.
                _callback?.Dispose();
                _adapter?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
