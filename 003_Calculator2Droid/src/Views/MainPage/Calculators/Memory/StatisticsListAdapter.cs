/*
 * Feeds statistic items to a RecyclerView, one row per item with its name and number. Unlike the
 * memory and favourites adapters, it refreshes on each emission of ObserveAllPropertyChanges over
 * the item collection, calling NotifyDataSetChanged so every row is rebound. Taps go through
 * OnItemClick to SelectCommand; there is no dismiss path, and the statistics list view attaches no
 * swipe handling.
 */
using System;
using Android.Views;
using Calculator2.Common;
using Calculator2.Views.MainPage.Calculators.Memory;
using AndroidX.RecyclerView.Widget;

namespace Calculator2.Droid.Views.MainPage.Calculators.Memory
{
    internal sealed class StatisticsListAdapter : RecyclerView.Adapter
    {
        private readonly IDisposable _subscription;
        private readonly StatisticsViewModel _viewModel;

        public StatisticsListAdapter(StatisticsViewModel viewModel)
        {
            _viewModel = viewModel;
            _subscription = viewModel.ItemViewModels.ObserveAllPropertyChanges().Subscribe(_ => NotifyDataSetChanged());
        }

        public override int ItemCount => _viewModel.ItemViewModels.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            StatisticViewHolder statisticViewHolder = (StatisticViewHolder) holder;

            StatisticViewModel viewModel = _viewModel.ItemViewModels[position];
            statisticViewHolder.NameText = viewModel.Name;
            statisticViewHolder.NumberText = viewModel.Number;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The holder calls OnItemClick with the row's position at tap time.
            return new StatisticViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.statistic_item, parent, attachToRoot: false), OnItemClick);
        }

        private void OnItemClick(int position)
        {
            // A row whose refresh is still pending has no position, and its tap is dropped.
            if (position == RecyclerView.NoPosition)
            {
                return;
            }

            // The selected StatisticViewModel itself is passed as the command parameter.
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
