/*
 * Feeds favourite unit conversions to a RecyclerView, one row per item with its name and
 * conversion text. Each emission of the item collection's change observable calls
 * NotifyDataSetChanged, rebinding every row from the live list. Row taps reach SelectCommand
 * through OnItemClick, and swipes reported by the list view reach the item's DeleteCommand through
 * OnItemDismiss. The subscription is held until Dispose.
 */
using System;
using Android.Views;
using Calculator2.Common;
using Calculator2.Views.MainPage.Calculators.Units.Favourites;
using AndroidX.RecyclerView.Widget;

namespace Calculator2.Droid.Views.MainPage.Calculators.Units.Favourites
{
    internal sealed class FavouriteUnitConversionsListAdapter : RecyclerView.Adapter
    {
        private readonly IDisposable _subscription;
        private readonly FavouriteUnitConversionsViewModel _viewModel;

        public FavouriteUnitConversionsListAdapter(FavouriteUnitConversionsViewModel viewModel)
        {
            _viewModel = viewModel;
            _subscription = viewModel.ItemViewModels.ObserveCollectionChanges().Subscribe(_ => NotifyDataSetChanged());
        }

        /// <summary>
        /// Read live from the view model on each call, so the count follows the collection without
        /// a separate copy.
        /// </summary>
        public override int ItemCount => _viewModel.ItemViewModels.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            FavouriteUnitConversionItemViewHolder itemViewHolder = (FavouriteUnitConversionItemViewHolder) holder;

            FavouriteUnitConversionViewModel viewModel = _viewModel.ItemViewModels[position];
            itemViewHolder.ConversionNameText = viewModel.ConversionName;
            itemViewHolder.ConversionText = viewModel.Conversion;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new FavouriteUnitConversionItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.favourite_unit_conversion_item, parent, attachToRoot: false), OnItemClick);
        }

        public void OnItemDismiss(int position)
        {
            // The item removes itself through its own command with a null parameter; any resulting
            // collection change reaches the list through the subscription set up in the
            // constructor.
            _viewModel.ItemViewModels[position].DeleteCommand.Execute(null);
        }

        private void OnItemClick(int position)
        {
            // A row whose refresh is still pending has no position, and its tap is dropped.
            if (position == RecyclerView.NoPosition)
            {
                return;
            }

            _viewModel.SelectCommand.Execute(_viewModel.ItemViewModels[position]);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _subscription.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
