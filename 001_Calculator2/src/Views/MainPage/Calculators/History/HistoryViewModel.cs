/*
 * Holds the displayed history items; SelectCommand passes the chosen item's HistoricCalculation to
 * OnSelect.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Calculator2.Common;
using Calculator2.Domain.History;

namespace Calculator2.Views.MainPage.Calculators.History
{
    public class HistoryViewModel
    {
        /// <summary>
        /// The same collection instance is kept for life and changed in place by the store
        /// subscription.
        /// </summary>
        public ObservableCollection<HistoryItemViewModel> ItemViewModels { get; } = new ObservableCollection<HistoryItemViewModel>();

        public HistoryViewModel()
        {
            SelectCommand = new RelayCommand<HistoryItemViewModel>( vm => OnSelect( vm.HistoricCalculation ) );
        }

        internal Action<HistoricCalculation> OnSelect { get; set; }

        public ICommand SelectCommand { get; }
    }
}
