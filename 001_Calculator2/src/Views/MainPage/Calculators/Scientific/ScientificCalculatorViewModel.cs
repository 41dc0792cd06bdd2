/*
 * View model for the scientific calculator page. It adds constants, functions, grouped constants
 * and angle mode to the shared calculator view model, and passes user choices out through
 * callbacks that its creator sets.
 */
using System;
using System.Windows.Input;
using Calculator2.Common;
using Calculator2.Core.Scientific;
using Calculator2.Views.MainPage.Calculators.Constants;

namespace Calculator2.Views.MainPage.Calculators.Scientific
{
    public class ScientificCalculatorViewModel : CalculatorViewModel
    {
        private AngleMode _angleMode;

        internal ScientificCalculatorViewModel()
        {
            ConstantCommand = new RelayCommand<string>(constantName => OnConstant(constantName));
        }

        internal Action<string> OnConstant { get; set; }
        internal Action<AngleMode> OnAngleModeChange { get; set; }

        public ICommand ConstantCommand { get; }
        public ScientificFunctionsViewModel FunctionsViewModel { get; internal set; }
        public GroupedConstantsViewModel GroupedConstantsViewModel { get; internal set; }

        public AngleMode AngleMode
        {
            get => _angleMode;
            // Only the store subscription writes this, and each write raises a change notification
            // for the bound view.
            internal set => SetPropertyAndNotifyChange(ref _angleMode, value);
        }

        /// <summary>
        /// Does not set AngleMode itself; it only asks through the callback, and the property
        /// changes once the store sends the new mode back. An unchanged mode dispatches nothing.
        /// </summary>
        public void ChangeAngleMode(AngleMode angleMode)
        {
            if (angleMode != AngleMode)
            {
                OnAngleModeChange(angleMode);
            }
        }
    }
}
