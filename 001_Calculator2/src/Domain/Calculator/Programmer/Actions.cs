/*
 * Defines actions that only the programmer calculator handles, each tagged with
 * Calculator.Programmer by the base constructor. Each carries the single argument for the
 * calculator's ASCII key, number base switch or bit toggle transition.
 */
using Calculator2.Core;

namespace Calculator2.Domain.Calculator.Programmer
{
    public abstract class ProgrammerCalculatorAction : CalculatorAction
    {
        protected ProgrammerCalculatorAction() : base(Calculator.Programmer)
        {
        }
    }

    public class AsciiKeyAction : ProgrammerCalculatorAction
    {
        public AsciiKeyAction(NumberKey asciiKey)
        {
            AsciiKey = asciiKey;
        }

        public NumberKey AsciiKey { get; }
    }

    public class SwitchNumberBaseAction : ProgrammerCalculatorAction
    {
        public SwitchNumberBaseAction(NumberBase numberBase)
        {
            NumberBase = numberBase;
        }

        public NumberBase NumberBase { get; }
    }

    public class ToggleBitAction : ProgrammerCalculatorAction
    {
        /// <summary>
        /// The index is stored as given; no range check is made here.
        /// </summary>
        public ToggleBitAction(int bitIndex)
        {
            BitIndex = bitIndex;
        }

        public int BitIndex { get; }
    }
}
