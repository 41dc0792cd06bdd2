/*
 * Extends the shared calculator view model with a rate command and the rate amount shown for the
 * financial calculator.
 */
using System;
using System.Windows.Input;
using Calculator2.Common;
using Calculator2.Views.MainPage.Calculators.Financial.Rates;
using Calculator2.Views.MainPage.Calculators.Functions;
using Calculator2.Views.MainPage.Calculators.Memory;

namespace Calculator2.Views.MainPage.Calculators.Financial
{
    public class FinancialCalculatorViewModel : CalculatorViewModel
    {
        private string _rateAmount = string.Empty;

        internal FinancialCalculatorViewModel()
        {
            // OnRate is read only when the command executes, so it can be assigned after
            // construction but must be set before the first execution.
            RateCommand = new RelayCommand<string>( actionName => OnRate( actionName ) );
        }

        internal Action<string> OnRate { get; set; }

        public ICommand RateCommand { get; }

        public string RateAmount
        {
            get => _rateAmount;
            // Assigned by the orchestrator's store subscription and not settable from outside the
            // assembly.
            internal set => SetPropertyAndNotifyChange( ref _rateAmount, value );
        }

        public FunctionsViewModel FunctionsViewModel { get; internal set; }

        public FinancialRatesViewModel FinancialRatesViewModel { get; internal set; }
    }
}
