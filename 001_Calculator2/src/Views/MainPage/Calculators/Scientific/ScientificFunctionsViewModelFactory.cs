/*
 * Creates the scientific functions panel with callbacks that dispatch actions for the scientific
 * calculator.
 */
using Calculator2.Domain.Calculator;
using Calculator2.Domain.Calculator.Scientific;
using Calculator2.Domain.CalculatorPage;
using Flux;

namespace Calculator2.Views.MainPage.Calculators.Scientific
{
    internal static class ScientificFunctionsViewModelFactory
    {
        public static ScientificFunctionsViewModel Create(IDispatcher dispatcher)
        {
            return new ScientificFunctionsViewModel
            {
                OnConstant = constantName =>
                {
                    dispatcher.Dispatch(new ConstantAction(Domain.Calculator.Calculator.Scientific, constantName));
                    // Dispatched after the constant action, so the visible content switches back
                    // to Content.Default once the constant is applied.
                    dispatcher.Dispatch(new UpdateVisibleContentAction(Content.Default));
                },

                OnFixedPointToScientific = () =>
                    dispatcher.Dispatch(new ToggleFixedPointToScientificAction()),

                OnCalculatorAction = actionName =>
                {
                    // The mapper turns the action name into a calculator action for the scientific
                    // calculator, passing preferNextFunctionArgument as false.
                    dispatcher.Dispatch(
                        CalculatorActionsMapper.CalculatorAction(
                            Domain.Calculator.Calculator.Scientific,
                            actionName,
                            preferNextFunctionArgument: false
                        )
                    );
                    // Same order as for constants: the calculator action goes first, then the
                    // visible content returns to Content.Default.
                    dispatcher.Dispatch(new UpdateVisibleContentAction(Content.Default));
                }
            };
        }
    }
}
