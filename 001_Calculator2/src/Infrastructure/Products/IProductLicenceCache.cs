/*
 * Synchronous record of which products are purchased, queried and updated by ProductId.
 */
using Calculator2.Domain.Products;

namespace Calculator2.Infrastructure.Products
{
    public interface IProductLicenceCache
    {
        bool IsProductPurchased(ProductId productId);

        void RecordPurchase(ProductId productId);
    }
}
