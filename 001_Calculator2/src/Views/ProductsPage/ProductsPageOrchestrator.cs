/*
 * Builds the products page view model with one entry per product id, each wired to dispatch a
 * purchase request, plus restore-purchases and close actions. One store subscription per entry
 * keeps it updated until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using Calculator2.Common;
using Calculator2.Domain;
using Calculator2.Domain.Products;
using Calculator2.Views.Resources;
using Flux;

namespace Calculator2.Views.ProductsPage
{
    public class ProductsPageOrchestrator : IPageOrchestrator<ProductsPageViewModel>
    {
        private readonly IDisposable _subscriptions;
        public ProductsPageViewModel ViewModel { get; }

        internal ProductsPageOrchestrator(IStore<State> store, IDispatcher dispatcher, IResourceLoader resourceLoader)
        {
            ViewModel = new ProductsPageViewModel
            {
                OnRestorePurchasesRequested = () => dispatcher.Dispatch(new RestorePurchasesAction()),
                OnClose = () => dispatcher.Dispatch(new Domain.Navigation.GoBackAction()),
                ProductViewModels = Enum.GetValues(typeof(ProductId)).Cast<ProductId>().Select(productId => new ProductViewModel
                {
                    ProductId = productId,
                    Title = resourceLoader.GetProductTitle(productId),
                    Description = resourceLoader.GetProductDescription(productId),
                    OnPurchase = () => dispatcher.Dispatch(new RequestPurchaseAction(productId))
                }).ToList()
            };
            // The per-entry subscriptions are combined so Dispose releases all of them at once.
            _subscriptions = new CompositeDisposable(ViewModel.ProductViewModels.Select(viewModel =>
                viewModel.CreateSubscription(store, resourceLoader)));
        }

        public void Dispose()
        {
            _subscriptions.Dispose();
        }
    }

    public class ProductsPageViewModel : NotifyingModel
    {
        public IList<ProductViewModel> ProductViewModels { get; internal set; }
        public Action OnRestorePurchasesRequested { get; internal set; }
        public Action OnClose { get; internal set; }
    }
}
