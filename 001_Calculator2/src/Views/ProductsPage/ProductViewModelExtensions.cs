/*
 * Keeps a product view model in step with the store. It observes the product's price and whether
 * the user has effectively purchased it, and returns both subscriptions as one disposable.
 * `ProductId` is read inside the selectors, so it must be set before subscribing.
 */
using System;
using System.Reactive.Disposables;
using Calculator2.Common;
using Calculator2.Domain;
using Calculator2.Domain.Products;
using Calculator2.Domain.Resources;
using Calculator2.Views.Resources;
using Flux;

namespace Calculator2.Views.ProductsPage
{
    internal static class ProductViewModelExtensions
    {
        public static IDisposable CreateSubscription(this ProductViewModel viewModel, IStore<State> store, IResourceLoader resourceLoader)
        {
            return new CompositeDisposable(
                store.ObserveState(state => state.ProductsModel[viewModel.ProductId].Price).SubscribeForUI(value => viewModel.Price = value ?? string.Empty),
                store.ObserveState(state => state.ProductsModel.HasUserEffectivelyPurchasedProduct(viewModel.ProductId)).SubscribeForUI(value =>
                {
                    // A purchased product shows the installed label and disables the command.
                    // Otherwise the button shows the buy label and stays enabled.
                    var resourceKey = value ? ResourceKey.PurchaseButtonInstalled : ResourceKey.PurchaseButtonBuy;
                    viewModel.PurchaseButtonContent = resourceLoader.GetString(resourceKey);
                    viewModel.IsPurchaseEnabled = !value;
                }));
        }
    }
}
