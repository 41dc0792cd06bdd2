/*
 * Computes the next list of favourite currency conversions from the current list and an action.
 * Unrelated actions return the same list instance.
 */
using System.Collections.Immutable;
using Flux;

namespace Calculator2.Domain.FavouriteCurrencyConversions
{
    static class Reducers
    {
        public static ImmutableList<CurrencyConverter.CurrencyConversion> Reduce(ImmutableList<CurrencyConverter.CurrencyConversion> model, IReduxAction action)
        {
            switch (action)
            {
                case LoadFavouriteCurrencyConversionsAction currencyConversionsLoadedAction:
                    // Loading appends to the existing entries instead of replacing them, so
                    // loading twice produces duplicates.
                    return model.AddRange(currencyConversionsLoadedAction.Conversions);
                case EnrichedAddToFavouriteCurrencyConversionsAction currencyConversionAddedAction:
                    return model.Add(currencyConversionAddedAction.Conversion);
                case DeleteFavouriteCurrencyConversionAction currencyConversionDeletedAction:
                    // Remove drops the first entry that is equal under the element type's
                    // equality; if nothing matches, the list is unchanged.
                    return model.Remove(currencyConversionDeletedAction.Conversion);
                case DeleteFavouriteCurrencyConversionsAction _:
                    return model.Clear();
            }

            return model;
        }
    }
}
