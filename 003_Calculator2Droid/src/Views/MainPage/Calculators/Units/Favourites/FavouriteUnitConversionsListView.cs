/*
 * A vertical RecyclerView of favourite unit conversions with swipe-to-dismiss. Its only
 * constructor takes XML attributes, so it is created by layout inflation; it sets a linear layout
 * and attaches an ItemTouchHelper driven by _callback. BindTo creates the adapter and routes the
 * callback's swipes to the adapter's OnItemDismiss.
 */
using Android.Content;
using Android.Util;
using Calculator2.Droid.Helpers;
using Calculator2.Views.MainPage.Calculators.Units.Favourites;
using AndroidX.RecyclerView.Widget;

namespace Calculator2.Droid.Views.MainPage.Calculators.Units.Favourites
{
    internal sealed class FavouriteUnitConversionsListView : RecyclerView
    {
        private FavouriteUnitConversionsListAdapter _adapter;
        private readonly SwipeToDismissCallback _callback = new SwipeToDismissCallback();

        public FavouriteUnitConversionsListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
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

        public void BindTo(FavouriteUnitConversionsViewModel viewModel)
        {
            _adapter = new FavouriteUnitConversionsListAdapter(viewModel);
            SetAdapter(_adapter);
            // The swipe action is set after SetAdapter, so it points at the adapter now in use.
            _callback.SetItemSwipedAction(_adapter.OnItemDismiss);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _callback.Dispose();
                // _adapter stays null when BindTo was never called.
                _adapter?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
