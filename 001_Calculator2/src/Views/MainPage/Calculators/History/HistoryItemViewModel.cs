/*
 * Represents one history entry; its Delete and Copy commands hand the entry or its expression text
 * to callbacks set when the item is created.
 */
using System;
using System.Windows.Input;
using Calculator2.Common;
using Calculator2.Domain.History;

namespace Calculator2.Views.MainPage.Calculators.History
{
    public class HistoryItemViewModel : ISelectorItemViewModel
    {
        public HistoryItemViewModel()
        {
            DeleteCommand = new RelayCommand( () => OnDelete( HistoricCalculation ) );
            CopyCommand = new RelayCommand( () => OnCopy( Expression ) );
        }

        internal HistoricCalculation HistoricCalculation { get; set; }

        /// <summary>
        /// Reads through HistoricCalculation, so that property must be set before Expression is
        /// read.
        /// </summary>
        public string Expression => HistoricCalculation.Expression;

        public ICommand DeleteCommand { get; }

        public ICommand CopyCommand { get; }

        internal Action<HistoricCalculation> OnDelete { get; set; }

        internal Action<string> OnCopy { get; set; }

        /// <summary>
        /// Set once at creation from whether the entry's number parses, and never change-notified
        /// afterwards.
        /// </summary>
        public bool IsEnabled { get; internal set; }
    }
}
