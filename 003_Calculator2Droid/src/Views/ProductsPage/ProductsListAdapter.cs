/*
 * Feeds the product rows from the products page view model's list: the row count, and each row's
 * contents by position, come straight from that list. Two subscriptions, made in the constructor,
 * call NotifyDataSetChanged, which rebinds every visible row. One fires when any product view
 * model property changes, the other when any product's purchase command raises CanExecuteChanged.
 * Holders get OnPurchaseClick, which maps a tapped position back to the product and runs its
 * command.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Calculator2.Common;
using Calculator2.Views.ProductsPage;

namespace Calculator2.Droid.Views.ProductsPage
{
    /// <summary>
    /// One row per product with its title, description, price and buy button; the button is
    /// enabled while the product can still be bought.
    /// </summary>
    internal sealed class ProductsListAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Holds both change subscriptions together, so one Dispose ends them both.
        /// </summary>
        private readonly IDisposable _subscriptions;
        private readonly ProductsPageViewModel _viewModel;

        public ProductsListAdapter(ProductsPageViewModel viewModel)
        {
            _viewModel = viewModel;

            // The price and button text raise PropertyChanged. The purchase state only raises the
            // command's CanExecuteChanged, after the button text has changed, so both redraw.
            _subscriptions = new CompositeDisposable(
                _viewModel.ProductViewModels
                    .ObserveAllPropertyChanges()
                    .Subscribe(_ => NotifyDataSetChanged()),
                _viewModel.ProductViewModels
                    .Select(product => Observable.FromEventPattern(
                        h => product.PurchaseCommand.CanExecuteChanged += h,
                        h => product.PurchaseCommand.CanExecuteChanged -= h))
                    .Merge()
                    .Subscribe(_ => NotifyDataSetChanged()));
        }

        /// <summary>
        /// The count comes from the list on each call, so a refresh reflects the list as it is at
        /// that moment.
        /// </summary>
        public override int ItemCount => _viewModel.ProductViewModels.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = (ProductItemViewHolder) holder;
            // The position indexes the list directly, so rows follow list order. For example, row
            // 2 shows ProductViewModels[2].
            var productViewModel = _viewModel.ProductViewModels[position];

            viewHolder.TitleText = productViewModel.Title;
            viewHolder.DescriptionText = productViewModel.Description;
            viewHolder.PriceText = productViewModel.Price;
            viewHolder.PurchaseButtonText = productViewModel.PurchaseButtonContent;
            // The command takes no parameter, so null is passed both here and in Execute. The
            // button state therefore matches what a tap would be allowed to do.
            viewHolder.IsPurchaseEnabled = productViewModel.PurchaseCommand.CanExecute(null);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.product_list_item, parent, false);
            return new ProductItemViewHolder(view, OnPurchaseClick);
        }

        /// <summary>
        /// The holder passes its AdapterPosition, which is used as the index into the same list
        /// that OnBindViewHolder reads.
        /// </summary>
        private void OnPurchaseClick(int position)
        {
            _viewModel.ProductViewModels[position].PurchaseCommand.Execute(null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing the merged CanExecuteChanged stream runs the remove handlers. This
                // detaches the adapter from every command it was attached to.
                _subscriptions.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
