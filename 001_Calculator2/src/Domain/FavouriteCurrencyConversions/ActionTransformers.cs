/*
 * Rewrites the generic add and delete favourite actions into currency-specific ones when the
 * currency page is current. All other actions, and these two on any other page, are returned
 * unchanged.
 */
using Calculator2.Domain.CurrencyConverter;
using Calculator2.Domain.Currencies;
using Calculator2.Domain.Navigation;
using Flux;

namespace Calculator2.Domain.FavouriteCurrencyConversions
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
                    if (state.CurrentPage() == Page.Currency)
                    {
                        return EnrichAddToFavouritesAction(state);
                    }
                    break;
                case DeleteFavouritesAction _:
                    if (state.CurrentPage() == Page.Currency)
                    {
                        // The generic delete becomes a clear-all of currency favourites, not the
                        // removal of a single entry.
                        return new DeleteFavouriteCurrencyConversionsAction();
                    }
                    break;
            }

            return action;
        }

        /// <summary>
        /// Copies the converter's from and to codes and the calculator's current value into the
        /// conversion, so the reducer receives a complete entry without reading state.
        /// </summary>
        static IReduxAction EnrichAddToFavouritesAction(State state)
        {
            var convertFromCode = state.CurrencyConverterModel.ConvertFromCode;
            var convertToCode = state.CurrencyConverterModel.ConvertToCode;
            var value = state.CurrencyCalculatorValue;
            return new EnrichedAddToFavouriteCurrencyConversionsAction(new CurrencyConversion(convertFromCode, convertToCode, value));
        }
    }
}
