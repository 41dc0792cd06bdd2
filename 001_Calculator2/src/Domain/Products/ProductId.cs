/*
 * Identifies three products: Premium, Financial and Currency.
 */
namespace Calculator2.Domain.Products
{
    public enum ProductId
    {
        Premium,
        Financial,
        Currency,
    }
}
