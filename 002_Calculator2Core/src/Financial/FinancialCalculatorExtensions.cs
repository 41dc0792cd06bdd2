/*
 * Wraps a rate in a deferred step that, once given dependencies, applies the rate to the current
 * value and rewrites the result text using the rate's symbol.
 */
using Calculator2.Core.Calculations;

namespace Calculator2.Core.Financial
{
    public static class FinancialCalculatorExtensions
    {
        public static CalculatorFromDependencies<decimal> RateFunction(this Calculator<decimal> calculator, Rate rate) =>
            dependencies =>
            {
                // The reset step runs first, so the rate acts on whatever calculator that step
                // returns.
                calculator = calculator.ResetIfLastClickIsEquals().Invoke(dependencies);

                var adjustedValue = rate.ApplyRate(calculator.Value, out var rateValue);
                var resultString = calculator.ResultSymbol.WrapInParenthesesExceptPositiveFixedPointNumber();
                // Symbol serves as a composite format string, so its {0} placeholder receives the
                // wrapped result text.
                resultString = string.Format(rate.Symbol, resultString);
                var newNumberConstructor = calculator.NumberConstructor.Copy(calculator.InitialValue)(dependencies);
                var newCalculation = calculator.Calculation.ChangeResult(adjustedValue, resultString);
                return new Calculator<decimal>(calculator.InitialValue, newCalculation, newNumberConstructor, ClickType.DisplayModifier);
            };
    }
}
