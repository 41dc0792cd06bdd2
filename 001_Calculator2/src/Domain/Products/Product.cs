/*
 * Immutable product record holding an id, a purchase status and an optional price string;
 * WithStatus and WithPrice return new copies rather than changing the instance.
 */
namespace Calculator2.Domain.Products
{
    public class Product
    {
        public Product(ProductId id, ProductStatus status = ProductStatus.NotPurchased, string price = null)
        {
            Id = id;
            Status = status;
            Price = price;
        }

        /// <summary>
        /// Private, so callers can only read it through IsPurchased.
        /// </summary>
        private ProductStatus Status { get; }

        public ProductId Id { get; }

        public string Price { get; }

        public bool IsPurchased => Status == ProductStatus.Purchased;

        public Product WithStatus(ProductStatus status)
        {
            return new Product(Id, status, Price);
        }

        public Product WithPrice(string price)
        {
            return new Product(Id, Status, price);
        }
    }
}
