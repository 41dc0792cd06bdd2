/*
 * Turns a decimal calculator's current value, or its negation, into invariant-culture text,
 * whatever the user's culture.
 */
using System.Globalization;

namespace Calculator2.Core.Decimal
{
    public static class DecimalCalculatorExtensions
    {
        public static string ValueAsInvariantString(this Calculator<decimal> calculator) =>
            calculator.Value.ToString(CultureInfo.InvariantCulture);

        public static string NegatedValueAsInvariantString(this Calculator<decimal> calculator) =>
            (-calculator.Value).ToString(CultureInfo.InvariantCulture);
    }
}
