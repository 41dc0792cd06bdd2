using Calculator2.Core;
using Flux;

namespace Calculator2.Domain.Calculator.Basic
{
    internal static class Reducers
    {
        /// <summary>
        /// Reduces a basic calculation action into a calculator state applying the calculation transition
        /// </summary>
        /// <param name="calculator">
        /// The current calculator state to be transitioned
        /// </param>
        /// <param name="action">
        /// The basic calculation action being reduced
        /// </param>
        public static CalculatorFromDependencies<decimal> Reduce(Core.Calculator<decimal> calculator, IReduxAction action)
        {
            // Basic mode has no actions of its own; it only filters by mode.
            if (IsActionForThisCalculator(action))
                return Domain.Calculator.Reducers.Reduce(calculator, action);
            return _ => calculator;
        }

        private static bool IsActionForThisCalculator(IReduxAction action)
        {
            return action is CalculatorAction calculatorAction && calculatorAction.Calculator == Calculator.Basic;
        }
    }
}
