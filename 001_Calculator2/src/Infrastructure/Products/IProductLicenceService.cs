/*
 * Purchase contract: purchase and restore requests run asynchronously. Purchases are reported on
 * one observable as ProductPurchase values, and restore failures on another as Unit, which carries
 * no payload.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using Calculator2.Domain.Products;

namespace Calculator2.Infrastructure.Products
{
    public interface IProductLicenceService
    {
        IObservable<ProductPurchase> ProductPurchaseObservable { get; }

        IObservable<Unit> ProductRestoreFailedObservable { get; }

        /// <summary>
        /// Unlike purchases, the set of purchased ids is returned directly rather than through an
        /// observable.
        /// </summary>
        Task<IEnumerable<ProductId>> GetPurchasedProductIdsAsync();

        Task RequestPurchaseAsync(ProductId productId);

        Task RestoreProductsAsync();
    }
}
