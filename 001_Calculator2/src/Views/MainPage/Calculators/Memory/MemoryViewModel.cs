/*
 * Holds the displayed memory items; SelectCommand passes the chosen item's MemoryItem to OnSelect,
 * which must be assigned before the command runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Calculator2.Common;
using Calculator2.Domain.Clipboard;
using Calculator2.Domain.Memory;
using Flux;

namespace Calculator2.Views.MainPage.Calculators.Memory
{
    public class MemoryViewModel
    {
        /// <summary>
        /// Kept for life and updated in place by the store subscription.
        /// </summary>
        public ObservableCollection<MemoryItemViewModel> ItemViewModels { get; } = new ObservableCollection<MemoryItemViewModel>();

        public MemoryViewModel()
        {
            SelectCommand = new RelayCommand<MemoryItemViewModel>( vm => OnSelect( vm.MemoryItem ) );
        }

        internal Action<MemoryItem> OnSelect { get; set; }

        public ICommand SelectCommand { get; }
    }
}
