/*
 * Feeds the favourites view model's ItemViewModels to a RecyclerView. It creates a
 * FavouriteCurrencyConversionItemViewHolder for each row and copies each item's name, conversion
 * text and flag names into it when the row is bound. The list is redrawn whenever the collection
 * or any item property changes. Taps and swipes come back as positions. A tap runs SelectCommand
 * with the item at that position, and a swipe runs that item's DeleteCommand. Dispose ends both
 * subscriptions.
 */
using System;
using System.Collections.Specialized;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Calculator2.Common;
using Calculator2.Views.MainPage.Calculators.Currency.Favourites;

namespace Calculator2.Droid.Views.MainPage.Calculators.Currency.Favourites {
    internal sealed class FavouriteCurrencyConversionsListAdapter : RecyclerView.Adapter {
        private readonly IDisposable _subscriptions;
        private readonly FavouriteCurrencyConversionsViewModel _viewModel;

        /// <summary>
        /// StartWith's seed value makes the items present at construction observed at once, before
        /// any collection change. Switch drops the previous item observers whenever new ones are
        /// attached. On a collection change, the second subscription refreshes the list, while the
        /// first re-attaches the item observers.
        /// </summary>
        public FavouriteCurrencyConversionsListAdapter(FavouriteCurrencyConversionsViewModel viewModel) {
            _viewModel = viewModel;

            // Both item property changes and collection changes trigger a full rebind, since no
            // finer-grained notifications are raised. The items are observed afresh after each
            // collection change, so rows added later show their conversion too.
            _subscriptions = new CompositeDisposable(
                _viewModel
                   .ItemViewModels
                   .ObserveCollectionChanges()
                   .StartWith((NotifyCollectionChangedEventArgs) null)
                   .Select(_ => _viewModel.ItemViewModels.ObserveAllPropertyChanges())
                   .Switch()
                   .Subscribe(p => this.NotifyDataSetChanged()),
                _viewModel
                   .ItemViewModels
                   .ObserveCollectionChanges()
                   .Subscribe(_ => this.NotifyDataSetChanged())
            );
        }

        public override int ItemCount => _viewModel.ItemViewModels.Count;

        /// <summary>
        /// The cast holds because OnCreateViewHolder is the only source of holders for this
        /// adapter.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position) {
            var viewHolder = (FavouriteCurrencyConversionItemViewHolder) holder;
            var favouriteCurrencyConversionViewModel = _viewModel.ItemViewModels[position];

            viewHolder.ConversionNameText = favouriteCurrencyConversionViewModel.ConversionName;
            viewHolder.ConversionText = favouriteCurrencyConversionViewModel.Conversion;
            viewHolder.ConvertFromFlagImageResource = favouriteCurrencyConversionViewModel.ConvertFromFlagName;
            viewHolder.ConvertToFlagImageResource = favouriteCurrencyConversionViewModel.ConvertToFlagName;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) {
            // Passing the parent with attachToRoot false gives the row the RecyclerView's layout
            // parameters. The RecyclerView then attaches the row itself.
            var view = LayoutInflater.From(parent.Context)
               .Inflate(Resource.Layout.favourite_currency_conversion_list_item, parent, false);
            return new FavouriteCurrencyConversionItemViewHolder(view, this.OnItemClick);
        }

        /// <summary>
        /// Called from the list view's swipe callback. Nothing is removed here: DeleteCommand
        /// decides, and any resulting collection change triggers the refresh.
        /// </summary>
        public void OnItemDismiss(int position) {
            _viewModel.ItemViewModels[position].DeleteCommand.Execute(null);
        }

        private void OnItemClick(int position) {
            // A row whose refresh is still pending has no position, and its tap is dropped.
            if (position == RecyclerView.NoPosition) {
                return;
            }

            // After the NoPosition check, the position indexes the collection as it stands when
            // the tap arrives.
            _viewModel.SelectCommand.Execute(_viewModel.ItemViewModels[position]);
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                _subscriptions.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
