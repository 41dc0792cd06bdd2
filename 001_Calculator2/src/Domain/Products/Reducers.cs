/*
 * Reduces the products model through ProductsModel: the two mark actions set Purchased status and
 * UpdateProductDataAction sets a price. Every other action returns the same model instance, so
 * unrelated actions leave it reference-equal.
 */
namespace Calculator2.Domain.Products
{
    using System.Collections.Immutable;
    using Flux;

    internal static class Reducers
    {
        public static ImmutableDictionary<ProductId, Product> Reduce(
            ImmutableDictionary<ProductId, Product> model,
            IReduxAction action)
        {
            switch (action)
            {
                case MarkProductsAsPurchasedAction a:
                    return ProductsModel.MarkProductsAsPurchased(model, a.ProductIds);
                case MarkProductAsPurchasedAction a:
                    return ProductsModel.MarkProductAsPurchased(model, a.Id);
                case UpdateProductDataAction a:
                    return ProductsModel.UpdateProductData(model, a.Data);
                default:
                    return  model;
            }
        }
    }
}
