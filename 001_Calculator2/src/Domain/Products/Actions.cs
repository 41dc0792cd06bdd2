/*
 * Product actions that only carry data: a purchase request for one product id, a restore request
 * with no data, marking one or several products as purchased, and new product data. The Mark and
 * Update actions are the ones the products reducer changes the model for.
 */
namespace Calculator2.Domain.Products
{
    using System.Collections.Generic;
    using Flux;

    internal class RequestPurchaseAction : IReduxAction
    {
        public RequestPurchaseAction(ProductId productId)
        {
            this.ProductId = productId;
        }

        public ProductId ProductId { get; }
    }

    internal class RestorePurchasesAction : IReduxAction
    {
    }

    internal class MarkProductsAsPurchasedAction : IReduxAction
    {
        public MarkProductsAsPurchasedAction(IEnumerable<ProductId> productIds)
        {
            ProductIds = productIds;
        }

        /// <summary>
        /// Stored as given and enumerated only when the reducer folds it, so a lazy sequence is
        /// evaluated at that point.
        /// </summary>
        public IEnumerable<ProductId> ProductIds { get; }
    }

    internal class MarkProductAsPurchasedAction : IReduxAction
    {
        public MarkProductAsPurchasedAction(ProductId id)
        {
            Id = id;
        }

        public ProductId Id { get; }
    }

    internal class UpdateProductDataAction : IReduxAction
    {
        public UpdateProductDataAction(ProductData data)
        {
            Data = data;
        }

        public ProductData Data { get; }
    }
}
