/*
 * Actions that change the list of favourite currency conversions: loading a stored list, adding
 * one conversion built by the action transformer, removing one entry, and clearing everything.
 */
using System.Collections.Generic;
using Flux;

namespace Calculator2.Domain.FavouriteCurrencyConversions
{
    class LoadFavouriteCurrencyConversionsAction : IReduxAction
    {
        public LoadFavouriteCurrencyConversionsAction(IEnumerable<CurrencyConverter.CurrencyConversion> conversions) =>
            Conversions = conversions;

        public IEnumerable<CurrencyConverter.CurrencyConversion> Conversions { get; }
    }

    /// <summary>
    /// The name marks that the conversion has already been filled in from state by the action
    /// transformer.
    /// </summary>
    class EnrichedAddToFavouriteCurrencyConversionsAction : IReduxAction
    {
        public EnrichedAddToFavouriteCurrencyConversionsAction(CurrencyConverter.CurrencyConversion conversion) => Conversion = conversion;

        public CurrencyConverter.CurrencyConversion Conversion { get; }
    }

    /// <summary>
    /// The singular removes one given conversion, while the plural action below clears the whole
    /// list.
    /// </summary>
    class DeleteFavouriteCurrencyConversionAction : IReduxAction
    {
        public DeleteFavouriteCurrencyConversionAction(CurrencyConverter.CurrencyConversion conversion) => Conversion = conversion;

        public CurrencyConverter.CurrencyConversion Conversion { get; }
    }

    class DeleteFavouriteCurrencyConversionsAction : IReduxAction { }
}
