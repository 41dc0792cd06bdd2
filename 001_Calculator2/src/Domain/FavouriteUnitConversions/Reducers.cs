/*
 * Computes the next list of favourite unit conversions from the current list and an action.
 * Unrelated actions return the same list instance.
 */
using System.Collections.Immutable;
using Flux;

namespace Calculator2.Domain.FavouriteUnitConversions
{
    static class Reducers
    {
        public static ImmutableList<UnitConverter.UnitConversion> Reduce(ImmutableList<UnitConverter.UnitConversion> model, IReduxAction action)
        {
            switch (action)
            {
                case LoadFavouriteUnitConversionsAction unitConversionsLoadedAction:
                    // Loading appends instead of replacing, so loading twice produces duplicate
                    // entries.
                    return model.AddRange(unitConversionsLoadedAction.Conversions);
                case EnrichedAddToFavouriteUnitConversionsAction unitConversionAddedAction:
                    return model.Add(unitConversionAddedAction.Conversion);
                case DeleteFavouriteUnitConversionAction unitConversionDeletedAction:
                    // Removes the first entry that is equal under the element type's equality; if
                    // nothing matches, the list is unchanged.
                    return model.Remove(unitConversionDeletedAction.Conversion);
                case DeleteFavouriteUnitConversionsAction _:
                    return model.Clear();
            }

            return model;
        }
    }
}
