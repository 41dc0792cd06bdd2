/*
 * Immutable pair of the selected from and to currency codes. The With methods return a new model
 * with one code replaced. The Currency properties resolve their code through Currencies.Currency
 * on every read.
 */
using Calculator2.Domain.Currencies;

namespace Calculator2.Domain.CurrencyConverter
{
    internal class CurrencyConverterModel
    {
        public CurrencyConverterModel(CurrencyCode convertFromCode, CurrencyCode convertToCode)
        {
            ConvertFromCode = convertFromCode;
            ConvertToCode = convertToCode;
        }

        /// <summary>
        /// Copies only the two codes from the conversion and drops its amount.
        /// </summary>
        public CurrencyConverterModel(CurrencyConversion currencyConversion) : this(currencyConversion.ConvertFromCode, 
            currencyConversion.ConvertToCode) { }

        public CurrencyCode ConvertFromCode { get; }
        public Currency ConvertFromCurrency => Currencies.Currencies.Currency(ConvertFromCode);
        public CurrencyCode ConvertToCode { get; }
        public Currency ConvertToCurrency => Currencies.Currencies.Currency(ConvertToCode);

        /// <summary>
        /// Leaves the other code as it is, so both sides can end up holding the same currency.
        /// </summary>
        public CurrencyConverterModel WithConvertFromCurrencyCode(CurrencyCode currencyCode) =>
            new CurrencyConverterModel(currencyCode, ConvertToCode);

        public CurrencyConverterModel WithConvertToCurrencyCode(CurrencyCode currencyCode) =>
            new CurrencyConverterModel(ConvertFromCode, currencyCode);
    }
}
