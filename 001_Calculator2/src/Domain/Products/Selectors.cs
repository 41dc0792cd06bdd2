/*
 * Answers entitlement questions from the products model; a purchased Premium product passes every
 * check here.
 */
namespace Calculator2.Domain.Products
{
    using Calculator2.Domain.Calculator;
    using System.Collections.Immutable;
    using System.Linq;

    internal static class Selectors
    {
        public static bool IsUserEntitledToCalculator(
            this ImmutableDictionary<ProductId, Product> model,
            Calculator calculator)
        {
            // Premium is checked first and overrides the per-calculator products.
            if (model[ProductId.Premium].IsPurchased)
            {
                return true;
            }

            switch (calculator)
            {
                case Calculator.Financial:
                    return model[ProductId.Financial].IsPurchased;

                case Calculator.Currency:
                    return model[ProductId.Currency].IsPurchased;

                // Calculators other than Financial and Currency need no purchase.
                default:
                    return true;
            }
        }

        public static bool HasUserEffectivelyPurchasedProduct(
            this ImmutableDictionary<ProductId, Product> model,
            ProductId productId)
        {
            // Premium counts as owning any product id asked about.
            return model[ProductId.Premium].IsPurchased || model[productId].IsPurchased;
        }

        public static bool IsUserEntitledToAppPersonalisation(
            this ImmutableDictionary<ProductId, Product> model)
        {
            // Any single purchased product unlocks personalisation, not just Premium; an empty
            // model gives false.
            return model.Values.Any(product => product.IsPurchased);
        }
    }
}
