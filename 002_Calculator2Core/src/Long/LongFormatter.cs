/*
 * Turns longs into display text. Decimal output follows the current culture's number format, while
 * hexadecimal, octal and binary output is upper-cased and grouped with spaces into 2, 3 and 4
 * digits. Every display path ends in ApplyDigitGroupingByPreference, which adds separators only
 * when the options turn grouping on. The public methods return delegates, so options are fixed
 * when the delegate is made and culture is read each time it runs.
 */
using System;
using System.Globalization;

namespace Calculator2.Core.Long
{
    public static class LongFormatter
    {
        /// <summary>
        /// Only the separator and group size matter here; they feed AddDigitGroupingSeparators for
        /// the non-decimal bases.
        /// </summary>
        private static readonly NumberFormatInfo HexadecimalNumberFormatInfo = new NumberFormatInfo
        {
            NumberGroupSeparator = " ",
            NumberGroupSizes = new[] {2}
        }; 

        private static readonly NumberFormatInfo OctalNumberFormatInfo = new NumberFormatInfo
        {
            NumberGroupSeparator = " ",
            NumberGroupSizes = new[] {3}
        };

        private static readonly NumberFormatInfo BinaryNumberFormatInfo = new NumberFormatInfo
        {
            NumberGroupSeparator = " ",
            NumberGroupSizes = new[] {4}
        };

        /// <summary>
        /// Produces ungrouped, culture-free text; for non-decimal bases negative values appear as
        /// 64-bit two's complement in lower case, for example -1 in hexadecimal is
        /// ffffffffffffffff.
        /// </summary>
        public static string InvariantFormat(long value, NumberBase @base = NumberBase.Decimal) =>
            Convert.ToString(value, @base.Value());

        /// <summary>
        /// Takes digits already rendered elsewhere and only adds grouping using the current
        /// culture's separators.
        /// </summary>
        public static InvariantFormat FormatInvariantNumber(NumberFormatOptions options)
        {
            return number =>
            {
                var numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;
                return ApplyDigitGroupingByPreference(number, numberFormatInfo, options);
            };
        }

        public static Format<long> Format(NumberFormatOptions options)
        {
            return value =>
            {
                var numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;
                // "G" yields plain digits with the culture's negative sign; grouping is added
                // afterwards by preference.
                return ApplyDigitGroupingByPreference(value.ToString("G", numberFormatInfo), numberFormatInfo, options);
            };
        }
        
        public static Func<long, string> FormatHexadecimalNumber(NumberFormatOptions options) =>
            value => FormatNumber(value, NumberBase.Hexadecimal, options, HexadecimalNumberFormatInfo);

        public static Func<long, string> FormatOctalNumber(NumberFormatOptions options) =>
            value => FormatNumber(value, NumberBase.Octal, options, OctalNumberFormatInfo);

        public static Func<long, string> FormatBinaryNumber(NumberFormatOptions options) =>
            value => FormatNumber(value, NumberBase.Binary, options, BinaryNumberFormatInfo);

        private static string FormatNumber(long value, NumberBase numberBase, NumberFormatOptions options,
            NumberFormatInfo numberFormatInfo) =>
            ApplyDigitGroupingByPreference(Convert.ToString(value, numberBase.Value()).ToUpperInvariant(),
                numberFormatInfo, options);

        private static string ApplyDigitGroupingByPreference(string number, NumberFormatInfo numberFormatInfo,
            NumberFormatOptions options) =>
            options.IsDigitGroupingOn
                ? number.AddDigitGroupingSeparators(numberFormatInfo.NumberGroupSeparator,
                    numberFormatInfo.NumberDecimalSeparator,
                    numberFormatInfo.NumberGroupSizes)
                : number;
    }
}
