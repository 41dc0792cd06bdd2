/*
 * The immutable result of a purchase attempt for one product; Success is true unless the caller
 * passes false.
 */
using Calculator2.Domain.Products;

namespace Calculator2.Infrastructure.Products
{
    public class ProductPurchase
    {
        public ProductPurchase(ProductId productId, bool success = true)
        {
            ProductId = productId;
            Success = success;
        }

        public ProductId ProductId { get; }

        public bool Success { get; }
    }
}
