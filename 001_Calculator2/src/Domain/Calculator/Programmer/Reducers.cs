using System;
using Calculator2.Core;
using Calculator2.Core.Long;
using Calculator2.Domain.Calculator.Basic;
using Flux;

namespace Calculator2.Domain.Calculator.Programmer
{
    internal static class Reducers
    {
        private static readonly Random Random = new Random();

        /// <summary>
        /// Reduces a programmer calculation action into a calculator state applying the calculation transition
        /// </summary>
        /// <param name="calculator">
        /// The current calculator state to be transitioned
        /// </param>
        /// <param name="action">
        /// The programmer calculation action being reduced
        /// </param>
        public static CalculatorFromDependencies<long> Reduce(Core.Calculator<long> calculator, IReduxAction action)
        {
            switch (action)
            {
                // These three cases have no mode guard; the action types already belong to
                // programmer mode.
                case AsciiKeyAction asciiAction:        return calculator.AsciiKey(asciiAction.AsciiKey);
                case SwitchNumberBaseAction baseAction: return calculator.SwitchNumberBase(baseAction.NumberBase);
                case ToggleBitAction toggleBitAction:   return calculator.ToggleBit(toggleBitAction.BitIndex);
                case RandomAction randomAction when randomAction.Calculator == Calculator.Programmer:
                    // NextLong is used here to draw a random long for the number.
                    return calculator.Number(Random.NextLong());
                case CalculatorAction calculatorAction when calculatorAction.Calculator == Calculator.Programmer:
                    return Domain.Calculator.Reducers.Reduce(calculator, action);
                default:
                    return _ => calculator;
            }
        }
    }
}
