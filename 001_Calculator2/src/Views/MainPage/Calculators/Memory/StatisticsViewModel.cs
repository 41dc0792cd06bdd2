/*
 * Holds the statistic rows and a SelectCommand that passes the chosen row to OnSelect.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Calculator2.Common;

namespace Calculator2.Views.MainPage.Calculators.Memory
{
    public class StatisticsViewModel
    {
        internal StatisticsViewModel()
        {
            SelectCommand = new RelayCommand<StatisticViewModel>( vm => OnSelect( vm ) );
        }

        internal Action<StatisticViewModel> OnSelect { get; set; }

        public ICommand SelectCommand { get; }

        /// <summary>
        /// A plain List raises no collection change events, so rows update only through their own
        /// properties.
        /// </summary>
        public List<StatisticViewModel> ItemViewModels { get; internal set; }
    }
}
