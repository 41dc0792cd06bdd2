using System;
using System.Globalization;

namespace Calculator2.Core.Currency
{
    /// <summary>
    /// Formats amounts with a currency's own symbol, separators, patterns and group sizes.
    /// </summary>
    public static class CurrencyFormatter
    {
        /// <summary>
        /// Rounds to the chosen places; with trailing zeros removed only the places that carry a
        /// digit are kept, so 1.5000 shows as $1.5 and 2 as $2.
        /// </summary>
        public static Format<decimal> Format(NumberFormatOptions options, NumberFormatInfo numberFormatInfo) => value =>
        {
            var places = options.NumberOfDecimalPlaces;
            var rounded = Math.Round(value, places, MidpointRounding.AwayFromZero);
            while (options.RemoveTrailingZeros && places > 0 && Math.Round(rounded, places - 1) == rounded)
            {
                places--;
            }

            return rounded.ToString($"C{places}", GroupedByPreference(numberFormatInfo, options));
        };

        /// <summary>
        /// Shows typed invariant text with the currency's separators, and its symbol placed as the
        /// currency's patterns place it.
        /// </summary>
        public static InvariantFormat FormatInvariantNumber(NumberFormatOptions options, NumberFormatInfo numberFormatInfo) => number =>
        {
            var isNegative = number.StartsWith("-");
            var digits = (isNegative ? number.Substring(1) : number)
                .Replace(NumberKey.DecimalPoint.Symbol(), numberFormatInfo.CurrencyDecimalSeparator);
            if (options.IsDigitGroupingOn)
            {
                digits = digits.AddDigitGroupingSeparators(numberFormatInfo.CurrencyGroupSeparator,
                    numberFormatInfo.CurrencyDecimalSeparator, numberFormatInfo.CurrencyGroupSizes);
            }

            // The pattern is taken from formatting one, whose digit is then swapped for the text.
            return (isNegative ? -1m : 1m).ToString("C0", numberFormatInfo).Replace("1", digits);
        };

        private static NumberFormatInfo GroupedByPreference(NumberFormatInfo numberFormatInfo, NumberFormatOptions options)
        {
            if (options.IsDigitGroupingOn)
            {
                return numberFormatInfo;
            }

            var ungrouped = (NumberFormatInfo) numberFormatInfo.Clone();
            ungrouped.CurrencyGroupSeparator = string.Empty;
            return ungrouped;
        }
    }
}
