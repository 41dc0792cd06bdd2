/*
 * Represents one memory entry; Delete passes the MemoryItem and Copy passes the displayed Symbol
 * to callbacks set at creation.
 */
using System;
using System.Windows.Input;
using Calculator2.Common;
using Calculator2.Domain.Memory;

namespace Calculator2.Views.MainPage.Calculators.Memory
{
    public class MemoryItemViewModel : ISelectorItemViewModel
    {
        public MemoryItemViewModel()
        {
            DeleteCommand = new RelayCommand( () => OnDelete( MemoryItem ) );
            CopyCommand = new RelayCommand( () => OnCopy( Symbol ) );
        }

        internal Action<MemoryItem> OnDelete { get; set; }

        internal Action<string> OnCopy { get; set; }

        internal MemoryItem MemoryItem { get; set; }

        /// <summary>
        /// Holds the formatted number, or the raw stored text when the number does not parse for
        /// the current calculator.
        /// </summary>
        public string Symbol { get; internal set; }

        public bool IsEnabled { get; internal set; }

        public ICommand DeleteCommand { get; }

        public ICommand CopyCommand { get; }
    }
}
