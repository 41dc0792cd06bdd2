/*
 * Functions panel view model that adds a constant command and a fixed-point/scientific toggle
 * command, each forwarding to a callback set after construction.
 */
using System;
using System.Windows.Input;
using Calculator2.Common;
using Calculator2.Views.MainPage.Calculators.Functions;

namespace Calculator2.Views.MainPage.Calculators.Scientific
{
    public class ScientificFunctionsViewModel : FunctionsViewModel
    {
        public ScientificFunctionsViewModel()
        {
            // The lambdas read the callbacks when a command runs, so the callbacks must be
            // assigned before any command executes.
            ConstantCommand = new RelayCommand<string>(constantName => OnConstant(constantName));
            FixedPointToScientificCommand = new RelayCommand(() => OnFixedPointToScientific());
        }

        public Action<string> OnConstant { get; set; }
        public Action OnFixedPointToScientific { get; set; }

        public ICommand ConstantCommand { get; }
        public ICommand FixedPointToScientificCommand { get; }
    }
}
