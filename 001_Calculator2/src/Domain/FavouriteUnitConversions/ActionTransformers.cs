/*
 * Rewrites the generic add and delete favourite actions into unit-specific ones when the units
 * page is current. All other actions, and these two on any other page, are returned unchanged.
 */
using Calculator2.Domain.Navigation;
using Calculator2.Domain.UnitConverter;
using Calculator2.Domain.Units;
using Flux;

namespace Calculator2.Domain.FavouriteUnitConversions
{
    static class ActionTransformers
    {
        public static IReduxAction Transform(IReduxAction action, State state)
        {
            switch (action)
            {
                case AddToFavouritesAction _:
                    // On any other page the add action falls out of the switch and is returned as
                    // it is.
                    if (state.CurrentPage() == Page.Units)
                    {
                        return EnrichAddToFavouritesAction(state);
                    }
                    break;
                case DeleteFavouritesAction _:
                    if (state.CurrentPage() == Page.Units)
                    {
                        // The generic delete becomes a clear-all of unit favourites, not the
                        // removal of a single entry.
                        return new DeleteFavouriteUnitConversionsAction();
                    }
                    break;
            }

            return action;
        }

        /// <summary>
        /// Copies the unit converter's from and to identifiers and the units calculator's value
        /// into the conversion, so the reducer needs no state.
        /// </summary>
        static IReduxAction EnrichAddToFavouritesAction(State state)
        {
            var convertFromUnitId = state.UnitConverterModel.ConvertFromUnitId;
            var convertToUnitId = state.UnitConverterModel.ConvertToUnitId;
            var value = state.UnitsCalculatorValue;
            return new EnrichedAddToFavouriteUnitConversionsAction(new UnitConversion(convertFromUnitId, convertToUnitId, value));
        }
    }
}
