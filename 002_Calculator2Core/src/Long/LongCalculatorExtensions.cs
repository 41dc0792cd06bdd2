/*
 * Renders a long calculator's value as invariant, negated, or grouped decimal, hexadecimal, octal
 * or binary text, and turns a single-bit flip into a replace-number step. The display methods only
 * read the value; ToggleBit routes the changed value back through ReplaceNumber.
 */
using System.Globalization;

namespace Calculator2.Core.Long
{
    public static class LongCalculatorExtensions
    {
        public static string ValueAsInvariantString(this Calculator<long> calculator) =>
            calculator.Value.ToString(CultureInfo.InvariantCulture);

        public static string NegatedValueAsInvariantString(this Calculator<long> calculator) =>
            LongFunction.Negate(calculator.Value).ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Decimal grouping uses the current culture's separators; the other bases use fixed space
        /// groupings from LongFormatter.
        /// </summary>
        public static string DecimalDisplay(this Calculator<long> calculator, NumberFormatOptions options) =>
            LongFormatter.Format(options).Invoke(calculator.Value);

        public static string HexadecimalDisplay(this Calculator<long> calculator, NumberFormatOptions options) =>
            LongFormatter.FormatHexadecimalNumber(options)(calculator.Value);

        public static string OctalDisplay(this Calculator<long> calculator, NumberFormatOptions options) =>
            LongFormatter.FormatOctalNumber(options)(calculator.Value);

        public static string BinaryDisplay(this Calculator<long> calculator, NumberFormatOptions options) =>
            LongFormatter.FormatBinaryNumber(options)(calculator.Value);

        /// <summary>
        /// bitIndex counts from the least significant bit; LongExtensions.ToggleBit maps it onto
        /// the reversed BitArray position.
        /// </summary>
        public static CalculatorFromDependencies<long> ToggleBit(this Calculator<long> calculator, int bitIndex)
        {
            var bitToggled = calculator.Value.ToggleBit(bitIndex);
            // The result is a deferred step: nothing changes until it is invoked with
            // dependencies.
            return calculator.ReplaceNumber(bitToggled);
        }
    }
}
