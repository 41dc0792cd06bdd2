/*
 * Immutable snapshot that pairs a Core.Calculator<T> with the status of the last action applied to
 * it. The status defaults to Success when none is given.
 */
using Calculator2.Core;

namespace Calculator2.Domain.Calculator
{
    internal class CalculatorState<T>
    {
        public CalculatorState(
            Core.Calculator<T> calculator,
            CalculationActionStatus lastActionStatus = CalculationActionStatus.Success)
        {
            Calculator = calculator;
            LastActionStatus = lastActionStatus;
        }

        public Core.Calculator<T> Calculator { get; }

        public CalculationActionStatus LastActionStatus { get; }
    }
}
