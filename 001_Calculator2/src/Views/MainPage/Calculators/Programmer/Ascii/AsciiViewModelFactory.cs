/*
 * Builds the ASCII panel's view model. It creates one key view model per entry in AsciiKeys.All,
 * and each key dispatches an AsciiKeyAction with that key's NumberKey. Typed text replaces the
 * Programmer calculator's number, and focus changes are dispatched as well.
 */
using System.Linq;
using Calculator2.Domain.Ascii;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.Calculator.Programmer;
using Calculator2.Domain.CalculatorPage;
using Flux;

namespace Calculator2.Views.MainPage.Calculators.Programmer.Ascii
{
    internal static class AsciiViewModelFactory
    {
        public static AsciiViewModel Create( IDispatcher dispatcher ) => 
            new AsciiViewModel
            {
                AsciiKeyViewModels = AsciiKeys.All.Select( key =>
                    new AsciiKeyViewModel
                    {
                        Content = key.Character,
                        OnSelect = () => dispatcher.Dispatch( new AsciiKeyAction( key.NumberKey ) )
                    } ).ToList(),
                OnTextChange = value => dispatcher.Dispatch( new ReplaceNumberAction<long>( Calculator.Programmer, value, false ) ),
                OnTextBoxFocusChange = focus => dispatcher.Dispatch( new SetTextBoxFocusAction( focus ) )
            };
    }
}
