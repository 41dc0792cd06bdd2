/*
 * RecyclerView for favourite currency conversions, laid out as a vertical LinearLayoutManager list
 * with swipe handling attached at construction. BindTo creates the adapter and routes swiped
 * positions to its OnItemDismiss. Dispose releases the callback and, if BindTo ran, the adapter.
 */
using Android.Content;
using Android.Util;
using AndroidX.RecyclerView.Widget;
using Calculator2.Droid.Helpers;
using Calculator2.Views.MainPage.Calculators.Currency.Favourites;

namespace Calculator2.Droid.Views.MainPage.Calculators.Currency.Favourites {
    internal sealed class FavouriteCurrencyConversionsListView : RecyclerView {
        private FavouriteCurrencyConversionsListAdapter _adapter;
        private readonly SwipeToDismissCallback _callback = new SwipeToDismissCallback();

        public FavouriteCurrencyConversionsListView(Context context, IAttributeSet attrs)
        : base(context, attrs) {
            // Disposing here releases only the managed wrappers. The RecyclerView keeps its layout
            // manager, and the touch helper stays attached.
            using (var layoutManager = new LinearLayoutManager(Context)) {
                SetLayoutManager(layoutManager);
            }
            using (var swipeHelper = new ItemTouchHelper(_callback)) {
                swipeHelper.AttachToRecyclerView(this);
            }
        }

        public void BindTo(FavouriteCurrencyConversionsViewModel viewModel) {
            _adapter = new FavouriteCurrencyConversionsListAdapter(viewModel);
            SetAdapter(_adapter);
            // The swipe action can only be set here, because OnItemDismiss belongs to the adapter
            // created in this method.
            _callback.SetItemSwipedAction(_adapter.OnItemDismiss);
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // The callback is created with the view, so it is never null. The adapter exists
                // only after BindTo.
                _callback.Dispose();
                _adapter?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
