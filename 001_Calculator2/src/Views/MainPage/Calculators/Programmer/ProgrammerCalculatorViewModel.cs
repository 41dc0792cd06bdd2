/*
 * Extends the shared calculator view model with number base switching, three extra displays, and
 * the bits and ASCII panels. The chosen number base goes out through OnSwitchNumberBase and comes
 * back into NumberBase from the store.
 */
namespace Calculator2.Views.MainPage.Calculators.Programmer
{
    using Common;
    using Core;
    using Functions;
    using System;
    using System.Windows.Input;
    using Programmer.Ascii;

    public class ProgrammerCalculatorViewModel : CalculatorViewModel
    {
        private NumberBase _numberBase;

        internal ProgrammerCalculatorViewModel() =>
            SwitchNumberBaseCommand = new RelayCommand<string>(s =>
            {
                // Enum.Parse matches the parameter against NumberBase names case-sensitively, e.g.
                // "Hexadecimal" gives NumberBase.Hexadecimal; an unknown name throws
                // ArgumentException before OnSwitchNumberBase runs.
                var numberBase = (NumberBase) Enum.Parse(typeof(NumberBase), s);

                OnSwitchNumberBase(numberBase);
            });

        internal Action<NumberBase> OnSwitchNumberBase { get; set; }

        public DisplayViewModel HexadecimalDisplayViewModel { get; internal set; }
        public DisplayViewModel OctalDisplayViewModel { get; internal set; }
        public DisplayViewModel BinaryDisplayViewModel { get; internal set; }

        public NumberBase NumberBase
        {
            get => _numberBase;
            internal set => SetPropertyAndNotifyChange(ref _numberBase, value, nameof(NumberBase));
        }

        public ICommand SwitchNumberBaseCommand { get; }

        public FunctionsViewModel FunctionsViewModel { get; internal set; }

        public BitsViewModel BitsViewModel { get; internal set; }
        public AsciiViewModel AsciiViewModel { get; internal set; }
    }
}
