/*
 * A vertical RecyclerView for memory items that also supports swipe-to-dismiss. Both constructors
 * set up a linear layout and attach an ItemTouchHelper driven by the _callback field; BindTo later
 * creates the adapter and points the callback's swipe action at the adapter's OnItemDismiss, so
 * the callback knows where to send swipes once bound.
 */
using Android.Content;
using Android.Util;
using Calculator2.Droid.Helpers;
using Calculator2.Views.MainPage.Calculators.Memory;
using AndroidX.RecyclerView.Widget;

namespace Calculator2.Droid.Views.MainPage.Calculators.Memory
{
    internal sealed class MemoryListView : RecyclerView
    {
        private MemoryListAdapter _adapter;
        private readonly SwipeToDismissCallback _callback = new SwipeToDismissCallback();

        public MemoryListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialise();
        }

        public MemoryListView(Context context)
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
            
            using (ItemTouchHelper itemTouchHelper = new ItemTouchHelper(_callback))
            {
                itemTouchHelper.AttachToRecyclerView(this);
            }
        }

        public void BindTo(MemoryViewModel memoryViewModel)
        {
            // The adapter subscribes to the item collection here, and this view disposes it with
            // itself.
            _adapter = new MemoryListAdapter(memoryViewModel);
            SetAdapter(_adapter);
            _callback.SetItemSwipedAction(_adapter.OnItemDismiss);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _callback.Dispose();
                // _adapter is null if BindTo was never called.
                _adapter?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
