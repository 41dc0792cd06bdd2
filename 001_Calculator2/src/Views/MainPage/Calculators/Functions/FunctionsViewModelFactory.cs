/*
 * Creates a FunctionsViewModel whose action maps the name to an action for the given calculator
 * and dispatches it. It then dispatches a second action that resets the visible page content to
 * Default.
 */
using Calculator2.Domain.Calculator;
using Calculator2.Domain.CalculatorPage;
using Flux;

namespace Calculator2.Views.MainPage.Calculators.Functions
{
    internal static class FunctionsViewModelFactory
    {
        public static FunctionsViewModel Create( Calculator calculator, IDispatcher dispatcher ) => 
            new FunctionsViewModel
            {
                OnCalculatorAction = actionName =>
                {
                    dispatcher.Dispatch( CalculatorActionsMapper.CalculatorAction( calculator, actionName ) );
                    dispatcher.Dispatch( new UpdateVisibleContentAction( Domain.CalculatorPage.Content.Default ) );
                }
            };
    }
}
