/*
 * Holds one concrete conversion, made of two currency codes and an amount, and turns it into
 * display text of the form "from = to". ConstructConversion computes the converted amount with the
 * supplied delegate and looks up both currencies. It then passes the two amounts and each
 * currency's NumberFormatInfo to CurrencyConversionFormatter, which formats each side on its own.
 */
using System.Globalization;
using Calculator2.Core;
using Calculator2.Core.Currency;
using Calculator2.Domain.Currencies;

namespace Calculator2.Domain.CurrencyConverter
{
    internal class CurrencyConversion
    {
        public CurrencyConversion(CurrencyCode convertFromCode, CurrencyCode convertToCode, 
            decimal convertFromValue)
        {
            ConvertFromCode = convertFromCode;
            ConvertToCode = convertToCode;
            ConvertFromValue = convertFromValue;
        }

        public CurrencyCode ConvertFromCode { get; }
        public CurrencyCode ConvertToCode { get; }
        public decimal ConvertFromValue { get; }

        /// <summary>
        /// Joins the string form of each CurrencyCode with an arrow.
        /// </summary>
        public string ConversionName => $"{ConvertFromCode} → {ConvertToCode}";

        public string ConstructConversion(ConvertCurrency convertCurrency)
        {
            // The delegate takes the amount and then both codes in from-then-to order, the same
            // shape as ExchangeRates.Convert.
            var conversionValue = convertCurrency(ConvertFromValue, ConvertFromCode, ConvertToCode);
            var convertFromCurrency = Currencies.Currencies.Currency(ConvertFromCode);
            var convertToCurrency = Currencies.Currencies.Currency(ConvertToCode);
            return CurrencyConversionFormatter.Format(ConvertFromValue, conversionValue, 
                convertFromCurrency.NumberFormatInfo, convertToCurrency.NumberFormatInfo);
        }
    }

    internal static class CurrencyConversionFormatter
    {
        /// <summary>
        /// The two option sets differ only in their last argument, so the source amount and the
        /// converted amount are formatted differently in that one respect.
        /// </summary>
        private static readonly NumberFormatOptions ConvertFromFormatOptions = new NumberFormatOptions(
            false, NumberFormat.FixedPoint, 4, true);
        private static readonly NumberFormatOptions ConvertToFormatOptions = new NumberFormatOptions(
            false, NumberFormat.FixedPoint, 4, false);

        public static string Format(decimal convertFromValue, decimal conversionValue, 
            NumberFormatInfo convertFromNumberFormatInfo, NumberFormatInfo convertToNumberFormatInfo)
        {
            var formatConvertFrom =
                CurrencyFormatter.Format(ConvertFromFormatOptions, convertFromNumberFormatInfo);
            var convertFromString = formatConvertFrom(convertFromValue);
            var formatConvertTo =
                CurrencyFormatter.Format(ConvertToFormatOptions, convertToNumberFormatInfo);
            var conversionString = formatConvertTo(conversionValue);

            // Each side uses its own currency's format info, so separators and symbols can differ
            // on either side of the equals sign.
            return convertFromString + " = " + conversionString;
        }
    }
}
