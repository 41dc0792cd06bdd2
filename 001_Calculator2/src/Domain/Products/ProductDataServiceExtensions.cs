/*
 * Forwards every product data item from the service's observable into the store as an
 * UpdateProductDataAction, which the products reducer turns into a price update. The caller owns
 * the returned subscription and disposes it to stop forwarding.
 */
namespace Calculator2.Domain.Products
{
    using System;
    using Calculator2.Infrastructure.Products;
    using Flux;

    internal static class ProductDataServiceExtensions
    {
        public static IDisposable UpdateProductDataOnDataReceived(
            this IProductDataService productDataService,
            IDispatcher dispatcher)
        {
            return productDataService.ProductDataObservable.Subscribe(
                productData =>
                { 
                    dispatcher.Dispatch(new UpdateProductDataAction(productData));
                });
        }
    }
}
