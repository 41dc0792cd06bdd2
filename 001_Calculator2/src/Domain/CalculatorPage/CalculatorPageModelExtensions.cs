/*
 * Keeps visible content in step with converter side selection. Selecting a side shows the
 * converter list for that calculator. Selecting the side already chosen while its list is shown
 * hides the list again.
 */
using System.Collections.Generic;
using PageMode = Calculator2.Domain.MainPage.PageMode;

namespace Calculator2.Domain.CalculatorPage
{
    using Calculator = Calculator2.Domain.Calculator.Calculator;

    internal static class CalculatorPageModelExtensions
    {
        /// <summary>
        /// Only Currency and Units have entries, so any other calculator makes the indexer below
        /// throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<Calculator, Content> ConverterContentByCalculator
            = new Dictionary<Calculator, Content>
            {
                [Calculator.Currency] = Content.Currencies,
                [Calculator.Units] = Content.Units
            };

        public static CalculatorPageModel WithVisibleContentSynchronisedWithConvertFromSelection(
            this CalculatorPageModel calculatorPageModel, Calculator calculator, bool alreadySelected, PageMode pageMode)
        {
            var selectedContent = ConverterContentByCalculator[calculator];

            // Three outcomes: list shown and side already selected gives Default, hiding it; list
            // shown with a newly selected side leaves the model as is; list not shown gives the
            // list.
            if (calculatorPageModel.ContentMode(pageMode) == selectedContent && alreadySelected)
                return calculatorPageModel.WithVisibleContent(Content.Default, pageMode);

            if (calculatorPageModel.ContentMode(pageMode) == selectedContent)
                return calculatorPageModel;

            return calculatorPageModel.WithVisibleContent(selectedContent, pageMode);
        }
    }
}
