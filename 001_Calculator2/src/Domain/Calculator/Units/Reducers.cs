using Calculator2.Core;
using Calculator2.Domain.Calculator.Basic;
using Calculator2.Domain.UnitConverter;
using Flux;

namespace Calculator2.Domain.Calculator.Units
{
    internal static class Reducers
    {
        /// <summary>
        /// Reduces a units calculator action into a calculator state applying the calculation transition
        /// </summary>
        /// <param name="calculator">
        /// The current calculator state to be transitioned
        /// </param>
        /// <param name="action">
        /// The units calculator action being reduced
        /// </param>
        public static CalculatorFromDependencies<double> Reduce(Core.Calculator<double> calculator, IReduxAction action)
        {
            switch (action)
            {
                // The Calculator guard keeps constants aimed at another mode from changing this
                // one.
                case ConstantAction constantAction when constantAction.Calculator == Calculator.Units:
                    return calculator.Number(constantAction.Constant.Value, constantAction.Constant.Symbol);
                // This case has no mode guard, so any SetUnitConversionAction replaces the number
                // with the conversion's source value.
                case SetUnitConversionAction conversionAction:
                    return calculator.ReplaceNumber(conversionAction.UnitConversion.ConvertFromValue);
                case CalculatorAction calculatorAction when calculatorAction.Calculator == Calculator.Units:
                    return Domain.Calculator.Reducers.Reduce(calculator, action);
                default:
                    return _ => calculator;
            }
        }
    }
}
