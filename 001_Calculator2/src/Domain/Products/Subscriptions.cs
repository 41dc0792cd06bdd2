/*
 * Connects purchase and product-data side effects to the stream of dispatched actions. Each method
 * returns a function that takes the action observable, filters it for one action type, runs the
 * matching service or cache call, and returns the subscription; disposing that subscription stops
 * the handling. The purchase, restore and product-data methods start async service calls and
 * discard their results, while the two save methods record purchases in the cache synchronously.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Calculator2.Infrastructure.Products;
using Flux;

namespace Calculator2.Domain.Products
{
    internal static class Subscriptions
    {
        public static Func<IObservable<IReduxAction>, IDisposable> RequestPurchase(IProductLicenceService productLicenceService)
        {
            return actionsObservable =>
                actionsObservable
                    .OfType<RequestPurchaseAction>()
                    .SelectMany(action => productLicenceService.RequestPurchaseAsync(action.ProductId).ToObservable())
                    .Subscribe();
        }

        public static Func<IObservable<IReduxAction>, IDisposable> RestorePurchases(IProductLicenceService productLicenceService)
        {
            return actionsObservable =>
                actionsObservable
                    .OfType<RestorePurchasesAction>()
                    .SelectMany(_ => productLicenceService.RestoreProductsAsync().ToObservable())
                    .Subscribe();
        }

        public static Func<IObservable<IReduxAction>, IDisposable> SaveProductStatus(IProductLicenceCache productLicenceCache)
        {
            return actionsObservable =>
                actionsObservable
                    .OfType<MarkProductAsPurchasedAction>()
                    .Subscribe(action => productLicenceCache.RecordPurchase(action.Id));
        }

        public static Func<IObservable<IReduxAction>, IDisposable> SaveProductStatuses(IProductLicenceCache productLicenceCache)
        {
            return actionsObservable =>
                actionsObservable
                    .OfType<MarkProductsAsPurchasedAction>()
                    .Subscribe(action =>
                    {
                        // An empty ProductIds collection records nothing.
                        foreach (var productId in action.ProductIds)
                        {
                            productLicenceCache.RecordPurchase(productId);
                        }
                    });
        }

        public static Func<IObservable<IReduxAction>, IDisposable> LoadProductDataOnAppLoadedEpic(IProductDataService productDataService)
        {
            // One data request is started for each AppLoadedAction that arrives, not only the
            // first.
            return actionsObservable =>
                actionsObservable
                    .OfType<AppLoadedAction>()
                    .SelectMany(_ => productDataService.RequestProductDataAsync().ToObservable())
                    .Subscribe();
        }
    }
}
