/*
 * Actions that change the list of favourite unit conversions: loading a stored list, adding one
 * conversion built by the action transformer, removing one entry, and clearing everything.
 */
using System.Collections.Generic;
using Flux;

namespace Calculator2.Domain.FavouriteUnitConversions
{
    class LoadFavouriteUnitConversionsAction : IReduxAction
    {
        public LoadFavouriteUnitConversionsAction(IEnumerable<UnitConverter.UnitConversion> conversions) => Conversions = conversions;

        public IEnumerable<UnitConverter.UnitConversion> Conversions { get; }
    }

    /// <summary>
    /// The name marks that the conversion has already been filled in from state by the action
    /// transformer.
    /// </summary>
    class EnrichedAddToFavouriteUnitConversionsAction : IReduxAction
    {
        public EnrichedAddToFavouriteUnitConversionsAction(UnitConverter.UnitConversion conversion) => Conversion = conversion;

        public UnitConverter.UnitConversion Conversion { get; }
    }

    /// <summary>
    /// The singular removes one given conversion, while the plural action below clears the whole
    /// list.
    /// </summary>
    class DeleteFavouriteUnitConversionAction : IReduxAction
    {
        public DeleteFavouriteUnitConversionAction(UnitConverter.UnitConversion conversion) => Conversion = conversion;

        public UnitConverter.UnitConversion Conversion { get; }
    }

    class DeleteFavouriteUnitConversionsAction : IReduxAction { }
}
