/*
 * Binds the products page to a view model each time it opens. Each call releases the previous
 * button subscriptions, looks up the child views on the first call only, and passes the view model
 * to the product list view. It then wires the restore and close buttons to the view model. Dispose
 * releases the subscriptions and the child views; the null checks cover a page that is disposed
 * before any bind.
 */
using System;
using System.Reactive.Disposables;
using Android.Content;
using Android.Util;
using Android.Widget;
using Calculator2.Views.ProductsPage;

namespace Calculator2.Droid.Views.ProductsPage
{
    /// <summary>
    /// Products page: the product list, a restore-purchases button and a close button.
    /// </summary>
    internal sealed class ProductsView : PageView
    {
        private Button _closeButton;
        private ProductsListView _productsListView;
        private Button _restorePurchasesButton;
        private IDisposable _subscriptions;

        public ProductsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// MainActivity binds a new view model on every opening, so the previous bindings are
        /// dropped first.
        /// </summary>
        public void BindTo(ProductsPageViewModel viewModel)
        {
            // The old subscriptions capture the previous view model. Without this, a tap would
            // reach every view model bound so far.
            _subscriptions?.Dispose();

            // The close button is looked up last, so a null value means none of the three lookups
            // has run yet.
            if (_closeButton == null)
            {
                _productsListView = FindViewById<ProductsListView>(Resource.Id.productsListView);
                _restorePurchasesButton = FindViewById<Button>(Resource.Id.restorePurchasesButton);
                _closeButton = FindViewById<Button>(Resource.Id.productsCloseButton);
            }

            // The list view is rebound on every opening, so it shows the products of the current
            // view model.
            _productsListView.BindTo(viewModel);

            // Each button tap forwards to the view model captured in this call. That capture is
            // why the earlier subscriptions are dropped at the start of BindTo.
            _subscriptions = new CompositeDisposable
            {
                _restorePurchasesButton.ObserveClick().Subscribe(_ => viewModel.OnRestorePurchasesRequested()),
                _closeButton.ObserveClick().Subscribe(_ => viewModel.OnClose())
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Every field may still be null if the page was never bound, hence the
                // null-conditional calls.
                _subscriptions?.Dispose();
                _productsListView?.Dispose();
                _restorePurchasesButton?.Dispose();
                _closeButton?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
