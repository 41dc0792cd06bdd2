using Calculator2.Core;
using Calculator2.Domain.Calculator.Basic;
using Calculator2.Domain.CurrencyConverter;
using Flux;

namespace Calculator2.Domain.Calculator.Currency
{
    internal static class Reducers
    {
        /// <summary>
        /// Reduces a currency action into a calculator state applying the currency transition
        /// </summary>
        /// <param name="calculator">
        /// The current calculator state to be transitioned
        /// </param>
        /// <param name="action">
        /// The currency action being reduced
        /// </param>
        public static CalculatorFromDependencies<decimal> Reduce(Core.Calculator<decimal> calculator, IReduxAction action)
        {
            switch (action)
            {
                // No mode guard; any currency conversion action replaces the number with its
                // source value.
                case SetCurrencyConversionAction conversionAction:
                    return calculator.ReplaceNumber(conversionAction.CurrencyConversion.ConvertFromValue);
                // Only currency-targeted actions reach the shared reducer; everything else leaves
                // the calculator as it is.
                case CalculatorAction calculatorAction
                    when calculatorAction.Calculator == Calculator.Currency:
                    return Domain.Calculator.Reducers.Reduce(calculator, action);
                default:
                    return _ => calculator;
            }
        }
    }
}
