/*
 * The history page view model: a delete command forwarded to a callback set by the orchestrator,
 * plus the close action and the nested history list.
 */
using System;
using System.Windows.Input;
using Calculator2.Common;
using Calculator2.Views.MainPage.Calculators.History;

namespace Calculator2.Views.HistoryPage
{
    public class HistoryPageViewModel : NotifyingModel
    {
        internal HistoryPageViewModel()
        {
            DeleteHistoryCommand = new RelayCommand(() => { OnDeleteHistory(); });
        }

        public ICommand DeleteHistoryCommand { get; }

        internal Action OnDeleteHistory { get; set; }

        public Action OnClose { get; internal set; }

        public HistoryViewModel HistoryViewModel { get; internal set; }
    }
}
