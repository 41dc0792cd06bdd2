/*
 * Builds and updates the products model, an immutable dictionary keyed by ProductId. Each update
 * looks up the existing product, derives a changed copy and stores it with SetItem. It returns a
 * new dictionary and leaves the input as it was. An id missing from the dictionary makes the
 * indexer throw.
 */
namespace Calculator2.Domain.Products
{
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.Linq;
    using Calculator2.Domain.Calculator;
    using Calculator2.Infrastructure.Products;

    internal static class ProductsModel
    {
        public static ImmutableDictionary<ProductId, Product> CreateProductsModel()
        {
            // One entry per ProductId enum value, each not purchased and with a null price.
            return ImmutableDictionary.CreateRange(
                System.Enum.GetValues(typeof(ProductId))
                    .Cast<ProductId>()
                    .Select(
                        id => new KeyValuePair<ProductId, Product>(
                            id,
                            new Product(id))));
        }

        public static ImmutableDictionary<ProductId, Product> CreateProductsModel(
            IProductLicenceCache licenceCache)
        {
            var model = CreateProductsModel();

            // Deferred query: the licence cache is asked about each id only while the fold below
            // enumerates it.
            var purchasedProducts = model.Keys.Where(licenceCache.IsProductPurchased);

            return MarkProductsAsPurchased(model, purchasedProducts);
        }

        public static ImmutableDictionary<ProductId, Product> MarkProductsAsPurchased(
            this ImmutableDictionary<ProductId, Product> model,
            IEnumerable<ProductId> productIds)
        {
            // Folds over the ids, passing the growing dictionary along. A duplicate id just sets
            // Purchased again, and an empty list returns the model unchanged.
            return productIds.Aggregate(
                model,
                (acc, id) => {
                    var updatedProduct = acc[id].WithStatus(ProductStatus.Purchased);
                    return acc.SetItem(id, updatedProduct); });
        }

        public static ImmutableDictionary<ProductId, Product> MarkProductAsPurchased(
            this ImmutableDictionary<ProductId, Product> model,
            ProductId productId)
        {
            var updatedProduct = model[productId].WithStatus(ProductStatus.Purchased);
            return model.SetItem(updatedProduct.Id, updatedProduct);
        }

        public static ImmutableDictionary<ProductId, Product> UpdateProductData(
            this ImmutableDictionary<ProductId, Product> model,
            ProductData data)
        {
            var updatedProduct = model[data.Id].WithPrice(data.Price);
            return model.SetItem(updatedProduct.Id, updatedProduct);
        }
    }
}
