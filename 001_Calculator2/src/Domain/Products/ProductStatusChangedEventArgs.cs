/*
 * Carries a product id together with a product status as a get-only pair, set once in the
 * constructor.
 */
namespace Calculator2.Domain.Products
{
    internal class ProductStatusChangedEventArgs
    {
        public ProductStatusChangedEventArgs(ProductId productId, ProductStatus productStatus)
        {
            this.ProductId = productId;
            this.ProductStatus = productStatus;
        }

        public ProductId ProductId { get; }

        public ProductStatus ProductStatus { get; }
    }
}
