/*
 * Pairs a product id with its price string, the payload that UpdateProductDataAction carries into
 * the products model.
 */
namespace Calculator2.Domain.Products
{
    public class ProductData
    {
        public ProductData(ProductId id, string price)
        {
            Id = id;
            Price = price;
        }

        public ProductId Id { get; }

        public string Price { get; }
    }
}
