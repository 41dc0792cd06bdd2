/*
 * Replaces each of the four plain financial rate actions with its enriched form, adding the
 * matching rate from the state's preferences: the tax rate for adding or subtracting tax, plus the
 * markup rate and the discount rate. Any other action passes through unchanged.
 */
using Calculator2.Core;
using Flux;

namespace Calculator2.Domain.Calculator.Financial
{
    internal static class ActionTransformers
    {
        public static IReduxAction Transform(IReduxAction action, State state)
        {
            switch (action)
            {
                case AddTaxAction addTax: return new EnrichedAddTaxAction(addTax.Name, state.Preferences.TaxRate);
                case SubtractTaxAction subtractTax: return new EnrichedSubtractTaxAction(subtractTax.Name, state.Preferences.TaxRate);
                case MarkupAction markup: return new EnrichedMarkupAction(markup.Name, state.Preferences.MarkupRate);
                case DiscountAction discount: return new EnrichedDiscountAction(discount.Name, state.Preferences.DiscountRate);
                default: return action;
            }
        }
    }
}
