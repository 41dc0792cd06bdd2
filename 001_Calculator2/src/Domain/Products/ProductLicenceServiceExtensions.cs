/*
 * Connects the licence service's streams to the store: a successful purchase marks the product as
 * purchased, while a failed purchase or a failed restore shows an error message. The purchase
 * stream is subscribed twice and split on its Success flag, so each purchase result takes exactly
 * one of the two paths.
 */
namespace Calculator2.Domain.Products
{
    using System;
    using Calculator2.Domain.Messaging;
    using Calculator2.Domain.Resources;
    using Calculator2.Infrastructure.Products;
    using Flux;
    using System.Reactive;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;

    internal static class ProductLicenceServiceExtensions
    {
        public static IDisposable SubscribeAll(this IProductLicenceService productLicenceService, IDispatcher dispatcher)
        {
            // Bundles the three subscriptions so that disposing the returned object ends all of
            // them together. SubscribeAll is the only public entry point; the helpers are private.
            return new CompositeDisposable(
                productLicenceService.UpdateProductStatusOnProductPurchased(dispatcher),
                productLicenceService.ShowErrorMessageOnProductPurchaseFailure(dispatcher),
                productLicenceService.ShowErrorMessageOnProductRestoreFailure(dispatcher));
        }

        private static IDisposable UpdateProductStatusOnProductPurchased(
            this IProductLicenceService productLicenceService,
            IDispatcher dispatcher)
        {
            return productLicenceService.ProductPurchaseObservable
                .Where(purchase => purchase.Success)
                .Subscribe(purchase => dispatcher.Dispatch(new MarkProductAsPurchasedAction(purchase.ProductId)));
        }

        private static IDisposable ShowErrorMessageOnProductPurchaseFailure(
            this IProductLicenceService productLicenceService,
            IDispatcher dispatcher)
        {
            return productLicenceService.ProductPurchaseObservable
                .Where(purchase => !purchase.Success)
                .Subscribe(_ => dispatcher.Dispatch(
                    new ShowMessageAction(
                        ResourceKey.ErrorMessageTitlePurchaseFailed,
                        ResourceKey.ErrorMessageUpdateFailed)));
        }

        private static IDisposable ShowErrorMessageOnProductRestoreFailure(
            this IProductLicenceService productLicenceService,
            IDispatcher dispatcher)
        {
            return productLicenceService.ProductRestoreFailedObservable
                .Subscribe(_ => dispatcher.Dispatch(
                    new ShowMessageAction(
                        ResourceKey.ErrorMessageTitleRestoreFailed,
                        ResourceKey.ErrorMessageUpdateFailed)));
        }
    }
}
