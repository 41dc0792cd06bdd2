/*
 * One statistic row with a fixed function id and name. Its displayed Number and IsEnabled start as
 * "-" and false, and only SetNumber and Disable change them.
 */
using Calculator2.Common;
using Calculator2.Domain.Memory;

namespace Calculator2.Views.MainPage.Calculators.Memory
{
    public class StatisticViewModel : NotifyingModel
    {
        private bool _enabled;
        private string _number = "-"; 

        public StatisticViewModel( MemoryFunctionId memoryFunctionId, string name )
        {
            MemoryFunctionId = memoryFunctionId;
            Name = name;
        }

        public MemoryFunctionId MemoryFunctionId { get; }

        public string Name { get; }

        /// <summary>
        /// Invariant text of the last computed value, kept separately from the formatted Number.
        /// Disable leaves it unchanged, so it still holds the previous value after the row is
        /// disabled.
        /// </summary>
        internal string Value { get; private set; }

        public string Number
        {
            get => _number;
            private set => SetPropertyAndNotifyChange( ref _number, value );
        }

        public bool IsEnabled
        {
            get => _enabled;
            private set => SetPropertyAndNotifyChange( ref _enabled, value );
        }

        /// <summary>
        /// Sets all three values together, so an enabled row always shows a formatted number.
        /// </summary>
        internal void SetNumber( string value, string symbol )
        {
            Value = value;
            Number = symbol;
            IsEnabled = true;
        }

        /// <summary>
        /// Restores the initial "-" display and turns the row off.
        /// </summary>
        internal void Disable()
        {
            Number = "-";
            IsEnabled = false;
        }
    }
}
