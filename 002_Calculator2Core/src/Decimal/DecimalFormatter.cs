/*
 * Turns decimal values and typed invariant text into text for the current culture, which is read
 * on each call. The automatic format shows every significant place, and fixed point rounds to the
 * set places. Both apply digit grouping only when the options turn it on.
 */
using System.Globalization;

namespace Calculator2.Core.Decimal
{
    public static class DecimalFormatter
    {
        /// <summary>
        /// Every place a decimal can hold, so the automatic format never rounds.
        /// </summary>
        private const string AllPlacesFormat = "0.############################";

        /// <summary>
        /// Typed text is otherwise kept as typed. Only the decimal point key's symbol is swapped
        /// for the culture's separator before grouping, so unfinished input such as a trailing
        /// point survives.
        /// </summary>
        public static InvariantFormat FormatInvariantNumber(NumberFormatOptions options) => number =>
        {
            var numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;
            var str = number.Replace(NumberKey.DecimalPoint.Symbol(), numberFormatInfo.NumberDecimalSeparator);
            return ApplyDigitGroupingByPreference(str, numberFormatInfo, options);
        };

        /// <summary>
        /// The base argument is ignored. Decimal ToString keeps the value's scale, so 1.50m gives
        /// "1.50".
        /// </summary>
        public static string InvariantFormat(decimal value, NumberBase @base = NumberBase.Decimal) =>
            value.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Fixed point rounds to the chosen places; every other format shows all significant
        /// places without trailing zeros.
        /// </summary>
        public static Format<decimal> Format(NumberFormatOptions options) => value =>
        {
            var numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;
            if (options.NumberFormat != NumberFormat.FixedPoint)
            {
                return ApplyDigitGroupingByPreference(value.ToString(AllPlacesFormat, numberFormatInfo), numberFormatInfo, options);
            }

            // F with the set places rounds and pads, so 2.5 with four places gives 2.5000 in a
            // culture that uses a point, before grouping and trimming.
            var formatted = value.ToString($"F{options.NumberOfDecimalPlaces}", numberFormatInfo);
            formatted = ApplyDigitGroupingByPreference(formatted, numberFormatInfo, options);
            return options.RemoveTrailingZeros
                ? formatted.RemoveTrailingZerosFromScientificNumberAfterDecimalPoint(numberFormatInfo.NumberDecimalSeparator)
                : formatted;
        };

        private static string ApplyDigitGroupingByPreference(string number, NumberFormatInfo numberFormatInfo, NumberFormatOptions options) =>
            options.IsDigitGroupingOn
                ? number.AddDigitGroupingSeparators(numberFormatInfo.NumberGroupSeparator, numberFormatInfo.NumberDecimalSeparator, numberFormatInfo.NumberGroupSizes)
                : number;
    }
}
