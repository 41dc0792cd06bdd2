/*
 * Holds the command that the functions panel binds to, which passes its string parameter to
 * OnCalculatorAction; that callback must be assigned before the command runs.
 */
using System;
using System.Windows.Input;
using Calculator2.Common;

namespace Calculator2.Views.MainPage.Calculators.Functions
{
    public class FunctionsViewModel
    {
        public FunctionsViewModel()
        {
            CalculatorActionCommand = new RelayCommand<string>( actionName => OnCalculatorAction( actionName ) );
        }
        
        internal Action<string> OnCalculatorAction { get; set; }

        public ICommand CalculatorActionCommand { get; }
    }
}
