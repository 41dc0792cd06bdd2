/*
 * Extension methods that build a calculator's display text by passing Display a pair of formatters
 * for its number type: a user-facing format and an invariant number format. The decimal and
 * currency variants both take decimal calculators, with currency also using a NumberFormatInfo;
 * the double variant serves double calculators.
 */
using System.Globalization;
using Calculator2.Core;
using Calculator2.Core.Currency;
using Calculator2.Core.Decimal;
using Calculator2.Core.Double;

namespace Calculator2.Domain.Calculator
{
    internal static class Selectors
    {
        public static string DecimalDisplay(this Core.Calculator<decimal> calculator, NumberFormatOptions options)
        {
            return calculator.Display(DecimalFormatter.Format(options), DecimalFormatter.FormatInvariantNumber(options));
        }

        public static string CurrencyDisplay(this Core.Calculator<decimal> calculator, NumberFormatOptions options, NumberFormatInfo numberFormatInfo)
        {
            return calculator.Display(CurrencyFormatter.Format(options, numberFormatInfo),
                CurrencyFormatter.FormatInvariantNumber(options, numberFormatInfo));
        }

        public static string DoubleDisplay(this Core.Calculator<double> calculator, NumberFormatOptions options)
        {
            return calculator.Display(DoubleFormatter.Format(options), DoubleFormatter.FormatInvariantNumber(options));
        }
    }
}
