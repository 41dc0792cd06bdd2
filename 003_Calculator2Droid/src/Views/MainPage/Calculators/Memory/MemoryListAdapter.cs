/*
 * Feeds the memory view model's items to a RecyclerView as simple rows showing each item's symbol
 * and enabled state. Each emission of the item collection's change observable triggers a full
 * NotifyDataSetChanged, so rows are rebound from the live list rather than updated one by one. Row
 * taps go through OnItemClick to SelectCommand, and swipe dismissals arrive through OnItemDismiss
 * to the item's DeleteCommand. The subscription lives from construction until Dispose.
 */
using System;
using Android.Views;
using Calculator2.Common;
using Calculator2.Droid.Widgets;
using Calculator2.Views.MainPage.Calculators.Memory;
using AndroidX.RecyclerView.Widget;

namespace Calculator2.Droid.Views.MainPage.Calculators.Memory
{
    internal sealed class MemoryListAdapter : RecyclerView.Adapter
    {
        private readonly IDisposable _subscription;
        private readonly MemoryViewModel _viewModel;

        public MemoryListAdapter(MemoryViewModel viewModel)
        {
            _viewModel = viewModel;
            _subscription = viewModel.ItemViewModels.ObserveCollectionChanges().Subscribe(_ => NotifyDataSetChanged());
        }

        public override int ItemCount => _viewModel.ItemViewModels.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            SimpleItemViewHolder simpleItemViewHolder = (SimpleItemViewHolder) holder;

            MemoryItemViewModel viewModel = _viewModel.ItemViewModels[position];
            simpleItemViewHolder.IsEnabled = viewModel.IsEnabled;
            simpleItemViewHolder.Text = viewModel.Symbol;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The holder is handed OnItemClick and reports the row's adapter position at tap time,
            // which is why OnItemClick checks for NoPosition.
            return new SimpleItemViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.memory_item, parent, attachToRoot: false), OnItemClick);
        }

        public void OnItemDismiss(int position)
        {
            // Called by the list view's swipe callback with the swiped row's position; the item
            // deletes itself through its own command.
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
