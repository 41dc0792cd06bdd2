/*
 * Checks the number formatters and parsers for decimal, double, long and currency values under the
 * invariant culture. Cases cover automatic, fixed-point, scientific and engineering forms, decimal
 * places and trailing-zero removal, and digit grouping per number base. They also cover parsing of
 * typed text and currency patterns taken from a NumberFormatInfo. The Options helper builds each
 * case's NumberFormatOptions, with grouping on unless a case turns it off.
 */
using System.Globalization;
using Calculator2.Core;
using Calculator2.Core.Currency;
using Calculator2.Core.Decimal;
using Calculator2.Core.Double;
using Calculator2.Core.Long;
using Xunit;

namespace Calculator2.Tests.Core
{
    public class FormattingTests
    {
        /// <summary>
        /// Fixes the culture so separators are comma and point whatever the machine's settings.
        /// </summary>
        public FormattingTests() => CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

        private static NumberFormatOptions Options(NumberFormat format, int places, bool removeZeros, bool grouping = true) =>
            new NumberFormatOptions(grouping, format, places, removeZeros);

        /// <summary>
        /// Automatic keeps every significant digit but drops trailing zeros, so 0.0000010 shows as
        /// 0.000001. Fixed point rounds 1234.567 to 1,234.57 and pads 2.5 to 2.50 unless zeros are
        /// removed.
        /// </summary>
        [Theory]
        [InlineData(NumberFormat.Automatic, 0, false, "1234567.891", "1,234,567.891")]
        [InlineData(NumberFormat.Automatic, 0, false, "0.0000010", "0.000001")]
        [InlineData(NumberFormat.FixedPoint, 2, false, "1234.567", "1,234.57")]
        [InlineData(NumberFormat.FixedPoint, 2, false, "2.5", "2.50")]
        [InlineData(NumberFormat.FixedPoint, 2, true, "2.5", "2.5")]
        public void FormatsDecimal(NumberFormat format, int places, bool removeZeros, string value, string expected) =>
            Assert.Equal(expected, DecimalFormatter.Format(Options(format, places, removeZeros))(decimal.Parse(value, CultureInfo.InvariantCulture)));

        /// <summary>
        /// Automatic double output stops at 14 decimals for 1/3. 1e15 is shown as 1.00E+015 even in
        /// fixed point. Engineering keeps the exponent a multiple of three, so 15000 becomes
        /// 15.00E+003.
        /// </summary>
        [Theory]
        [InlineData(NumberFormat.Automatic, 0, false, 1.0 / 3, "0.33333333333333")]
        [InlineData(NumberFormat.FixedPoint, 2, false, 1234.5, "1,234.50")]
        [InlineData(NumberFormat.FixedPoint, 2, false, 1e15, "1.00E+015")]
        [InlineData(NumberFormat.Scientific, 3, true, 1500.0, "1.5E+003")]
        [InlineData(NumberFormat.Engineering, 2, false, 15000.0, "15.00E+003")]
        public void FormatsDouble(NumberFormat format, int places, bool removeZeros, double value, string expected) =>
            Assert.Equal(expected, DoubleFormatter.Format(Options(format, places, removeZeros))(value));

        [Theory]
        [InlineData(NumberBase.Decimal, 1234567L, "1,234,567")]
        [InlineData(NumberBase.Hexadecimal, 65535L, "FF FF")]
        [InlineData(NumberBase.Octal, 4095L, "7 777")]
        [InlineData(NumberBase.Binary, 165L, "1010 0101")]
        public void FormatsLongInEachBase(NumberBase numberBase, long value, string expected)
        {
            var options = Options(NumberFormat.Automatic, 0, false);
            // Each non-decimal base has its own formatter; hexadecimal groups digits in pairs,
            // octal in threes and binary in fours, as the cases show.
            var format = numberBase == NumberBase.Hexadecimal ? LongFormatter.FormatHexadecimalNumber(options)
                : numberBase == NumberBase.Octal ? LongFormatter.FormatOctalNumber(options)
                : numberBase == NumberBase.Binary ? LongFormatter.FormatBinaryNumber(options)
                : LongFormatter.Format(options).Invoke;
            Assert.Equal(expected, format(value));
        }

        [Theory]
        [InlineData("5.", true, 5)]
        [InlineData("-0", true, 0)]
        [InlineData("1E+0", true, 1)]
        [InlineData("1,000.5", true, 1000.5)]
        [InlineData("1E+400", false, 0)]
        [InlineData("abc", false, 0)]
        public void ParsesTypedDecimalAndDouble(string text, bool parses, double expected)
        {
            // When parsing fails the && stops before comparing, so the expected value 0 is unused;
            // 1E+400 fails for both types because it lies beyond their ranges.
            Assert.Equal(parses, DoubleParser.TryParse(text, out var d) && d == expected);
            Assert.Equal(parses, DecimalParser.TryParse(text, out var m) && m == (decimal) expected);
        }

        [Theory]
        [InlineData(NumberBase.Decimal, "1,000", 1000L)]
        [InlineData(NumberBase.Hexadecimal, "ff", 255L)]
        [InlineData(NumberBase.Octal, "17", 15L)]
        [InlineData(NumberBase.Binary, "1010 0101", 165L)]
        public void ParsesLongInEachBase(NumberBase numberBase, string text, long expected)
        {
            Assert.True(LongParser.TryParse(text, out var value, numberBase));
            Assert.Equal(expected, value);
        }

        /// <summary>
        /// Pattern 3 puts the symbol after the number with a space, pattern 8 gives a leading minus
        /// with the symbol after, and group sizes {3, 2} group three digits and then pairs, giving
        /// 12,34,567.
        /// </summary>
        private static readonly NumberFormatInfo Bitcoin = new NumberFormatInfo
        {
            CurrencySymbol = "BTC", CurrencyPositivePattern = 3, CurrencyNegativePattern = 8,
            CurrencyGroupSizes = new[] {3, 2}
        };

        /// <summary>
        /// The first case removes the padding zeros of four places to leave .5; the second, without
        /// grouping and with zeros kept, shows -1234.50.
        /// </summary>
        [Theory]
        [InlineData(4, true, true, "1234567.5", "12,34,567.5 BTC")]
        [InlineData(2, false, false, "-1234.5", "-1234.50 BTC")]
        public void FormatsCurrencyWithItsPatterns(int places, bool removeZeros, bool grouping, string value, string expected) =>
            Assert.Equal(expected, CurrencyFormatter.Format(Options(NumberFormat.FixedPoint, places, removeZeros, grouping), Bitcoin)(decimal.Parse(value, CultureInfo.InvariantCulture)));

        /// <summary>
        /// Typed text keeps its trailing point and is grouped in threes, the NumberFormatInfo
        /// default, since this format sets no group sizes.
        /// </summary>
        [Fact]
        public void FormatsTypedCurrencyText() =>
            Assert.Equal("-1,234. BTC", CurrencyFormatter.FormatInvariantNumber(Options(NumberFormat.FixedPoint, 2, false), new NumberFormatInfo {CurrencySymbol = "BTC", CurrencyPositivePattern = 3, CurrencyNegativePattern = 8})("-1234."));
    }
}
