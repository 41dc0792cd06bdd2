/*
 * Purchase state of a product; NotPurchased is the default value.
 */
namespace Calculator2.Domain.Products
{
    public enum ProductStatus
    {
        NotPurchased,
        Purchased,
    }
}
