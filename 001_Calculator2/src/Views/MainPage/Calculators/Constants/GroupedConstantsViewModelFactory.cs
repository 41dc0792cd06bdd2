/*
 * Builds a grouped-constants view model from every known constant and binds selection to
 * dispatches for the given calculator.
 */
using Flux;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.Constants;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Views.Resources;

namespace Calculator2.Views.MainPage.Calculators.Constants
{
    internal static class GroupedConstantsViewModelFactory
    {
        public static GroupedConstantsViewModel Create(IDispatcher dispatcher, Domain.Calculator.Calculator calculator,
            IResourceLoader resourceLoader)
        {
            var viewModel = new GroupedConstantsViewModel
            {
                ConstantGroupViewModels = Domain.Constants.Constants.All.ToConstantGroupViewModels(resourceLoader),
                OnConstantSelect = constant =>
                {
                    // Selecting a constant sends it to the calculator captured here, then switches
                    // the visible content back to the default view.
                    dispatcher.Dispatch(new ConstantAction(calculator, constant));
                    dispatcher.Dispatch(new UpdateVisibleContentAction(Content.Default));
                }
            };

            return viewModel;
        }
    }
}
