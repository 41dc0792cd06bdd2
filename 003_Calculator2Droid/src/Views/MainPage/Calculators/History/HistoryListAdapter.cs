/*
 * Feeds the history view model's item list into a RecyclerView. Each notification from
 * ObserveCollectionChanges triggers a full NotifyDataSetChanged rather than per-row updates, and
 * each row shows an item's expression and enabled state. Row taps run the history's select command
 * with the tapped item. Swipe dismissals arrive through OnItemDismiss and run that item's own
 * delete command. The collection subscription stays open for the adapter's lifetime and is
 * released in Dispose.
 */
using System;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Calculator2.Common;
using Calculator2.Droid.Widgets;
using Calculator2.Views.MainPage.Calculators.History;

namespace Calculator2.Droid.Views.MainPage.Calculators.History
{
    sealed class HistoryListAdapter : RecyclerView.Adapter
    {
        readonly System.IDisposable _subscription;
        readonly HistoryViewModel _viewModel;

        public HistoryListAdapter(HistoryViewModel viewModel)
        {
            _viewModel = viewModel;
            _subscription = viewModel.ItemViewModels
                .ObserveCollectionChanges()
                .Subscribe(_ => NotifyDataSetChanged());
        }

        public override int ItemCount => _viewModel.ItemViewModels.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The cast holds because OnCreateViewHolder only ever creates SimpleItemViewHolder
            // instances.
            var viewHolder = (SimpleItemViewHolder) holder;
            var viewModel = _viewModel.ItemViewModels[position];
            viewHolder.IsEnabled = viewModel.IsEnabled;
            viewHolder.Text = viewModel.Expression;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType) =>
            new SimpleItemViewHolder(
                LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_single, parent, false),
                OnItemClick);

        public void OnItemDismiss(int position)
        {
            // The position comes from the swipe callback wired up in the hosting list view.
            _viewModel.ItemViewModels[position].DeleteCommand.Execute(null);
        }

        void OnItemClick(int position)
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
