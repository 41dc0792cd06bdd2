/*
 * Holds the scientific calculator's reducers. Reduce handles constants and random numbers itself
 * and passes any other scientific calculator action to the shared reducer. ReduceDisplayMode flips
 * the display mode on its toggle action and resets it to Automatic on any other scientific
 * calculator action.
 */
using System;
using Calculator2.Core;
using Calculator2.Domain.Calculator.Basic;
using Flux;

namespace Calculator2.Domain.Calculator.Scientific
{
    internal static class Reducers
    {
        /// <summary>
        /// A single Random shared by every call; NextDouble gives a value from 0 up to but not
        /// including 1.
        /// </summary>
        private static readonly Random Random = new Random();

        public static CalculatorFromDependencies<double> Reduce(Core.Calculator<double> calculator,
            IReduxAction action)
        {
            switch (action)
            {
                case ConstantAction constantAction when constantAction.Calculator == Calculator.Scientific:
                    return calculator.Number(constantAction.Constant.Value, constantAction.Constant.Symbol);
                case RandomAction randomAction when randomAction.Calculator == Calculator.Scientific:
                    return calculator.Number(Random.NextDouble());
                case CalculatorAction calculatorAction when calculatorAction.Calculator == Calculator.Scientific:
                    return Domain.Calculator.Reducers.Reduce(calculator, action);
                default:
                    return _ => calculator;
            }
        }

        public static ScientificDisplayMode ReduceDisplayMode(ScientificDisplayMode mode, IReduxAction action)
        {
            switch (action)
            {
                case ToggleFixedPointToScientificAction _:
                    // Scientific becomes FixedPoint; both FixedPoint and Automatic become
                    // Scientific.
                    if (mode == ScientificDisplayMode.Scientific)
                        return ScientificDisplayMode.FixedPoint;

                    return ScientificDisplayMode.Scientific;
                case CalculatorAction calculatorAction when calculatorAction.Calculator == Calculator.Scientific:
                    return ScientificDisplayMode.Automatic;
                default:
                    return mode;
            }
        }
    }

    /// <summary>
    /// This action is not a CalculatorAction, so Reduce above leaves the calculator unchanged for
    /// it and only ReduceDisplayMode responds.
    /// </summary>
    public class ToggleFixedPointToScientificAction : IReduxAction
    {
    }
}
