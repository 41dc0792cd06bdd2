/*
 * The form in which a favourite currency conversion is saved as JSON, with an extension that maps
 * it back to the domain conversion for loading.
 */
using Calculator2.Domain.Currencies;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Calculator2.Domain.FavouriteCurrencyConversions
{
    public class SerializeableFavouriteCurrencyConversion
{
        /// <summary>
        /// The properties have no setters, so Json.NET fills them through this constructor, whose
        /// parameter names match the property names.
        /// </summary>
        public SerializeableFavouriteCurrencyConversion(CurrencyCode convertFromCode, CurrencyCode convertToCode, decimal convertFromValue)
        {
            ConvertFromCode = convertFromCode;
            ConvertToCode = convertToCode;
            ConvertFromValue = convertFromValue;
        }

        /// <summary>
        /// StringEnumConverter writes the enum member name instead of its number, so stored
        /// favourites do not depend on the enum's numeric values.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public CurrencyCode ConvertFromCode { get; }

        [JsonConverter(typeof(StringEnumConverter))]
        public CurrencyCode ConvertToCode { get; }

        public decimal ConvertFromValue { get; }
    }

    static class SerializeableFavouriteCurrencyConversionExtensions
    {
        /// <summary>
        /// Copies the same three fields in the same order that Subscriptions uses when saving.
        /// </summary>
        public static CurrencyConverter.CurrencyConversion ToCurrencyConversion(this SerializeableFavouriteCurrencyConversion conversion) =>
            new CurrencyConverter.CurrencyConversion(conversion.ConvertFromCode, conversion.ConvertToCode, conversion.ConvertFromValue);
    }
}
