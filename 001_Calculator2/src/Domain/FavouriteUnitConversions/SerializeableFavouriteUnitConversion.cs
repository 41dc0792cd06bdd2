/*
 * The form in which a favourite unit conversion is saved as JSON, with an extension that maps it
 * back to the domain conversion for loading.
 */
using Calculator2.Domain.Units;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Calculator2.Domain.FavouriteUnitConversions
{
    public class SerializeableFavouriteUnitConversion
    {
        /// <summary>
        /// The properties have no setters, so Json.NET fills them through this constructor, whose
        /// parameter names match the property names.
        /// </summary>
        public SerializeableFavouriteUnitConversion(UnitIdentifier convertFromUnitIdentifier, UnitIdentifier convertToUnitIdentifier, double convertFromValue)
        {
            ConvertFromUnitIdentifier = convertFromUnitIdentifier;
            ConvertToUnitIdentifier = convertToUnitIdentifier;
            ConvertFromValue = convertFromValue;
        }

        /// <summary>
        /// StringEnumConverter stores unit identifiers as enum member names, so saved data does not
        /// depend on the enum's numeric values.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public UnitIdentifier ConvertFromUnitIdentifier { get; }

        [JsonConverter(typeof(StringEnumConverter))]
        public UnitIdentifier ConvertToUnitIdentifier { get; }

        /// <summary>
        /// Stored as double, whereas the currency form keeps its value as decimal.
        /// </summary>
        public double ConvertFromValue { get; }
    }

    static class SerializeableFavouriteUnitConversionExtensions
    {
        public static UnitConverter.UnitConversion ToUnitConversion(this SerializeableFavouriteUnitConversion conversion) =>
            new UnitConverter.UnitConversion(conversion.ConvertFromUnitIdentifier, conversion.ConvertToUnitIdentifier, conversion.ConvertFromValue);
    }
}
