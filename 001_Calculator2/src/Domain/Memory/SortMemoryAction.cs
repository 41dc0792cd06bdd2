/*
 * A Redux action asking for memory to be sorted. It carries which calculator's memory is meant and
 * the direction, where true means ascending.
 */
using Calculator2.Domain.Calculator;
using Flux;

namespace Calculator2.Domain.Memory
{
    internal class SortMemoryAction : IReduxAction
    {
        public SortMemoryAction(Calculator.Calculator calculator, bool ascendingOrder)
        {
            Calculator = calculator;
            AscendingOrder = ascendingOrder;
        }

        public Calculator.Calculator Calculator { get; }

        public bool AscendingOrder { get; }
    }
}
