/*
 * Units converter view model that extends the shared converter view model with grouped units,
 * favourite conversions and grouped constants. Its helpers refresh the converted display and the
 * highlights on the from and to sides.
 */
using System;
using Calculator2.Common;
using Calculator2.Core;
using Calculator2.Core.Double;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Domain.UnitConverter;
using Calculator2.Views.MainPage.Calculators.Constants;
using Calculator2.Views.MainPage.Calculators.Units.Favourites;
using Calculator2.Views.MainPage.Calculators.Units.GroupedUnits;

namespace Calculator2.Views.MainPage.Calculators.Units
{
    public sealed class UnitsCalculatorViewModel : ConverterViewModel
    {
        public GroupedUnitsViewModel GroupedUnitsViewModel { get; internal set; }
        public FavouriteUnitConversionsViewModel FavouriteUnitConversionsViewModel { get; internal set; }
        public GroupedConstantsViewModel GroupedConstantsViewModel { get; internal set; }
    }

    internal static class UnitsCalculatorViewModelExtensions
    {
        internal static void UpdateConversion(this UnitsCalculatorViewModel viewModel, UnitConverterModel unitConverterModel, double value, string symbol, NumberFormatOptions numberFormatOptions)
        {
            // Converts with the model, formats the result using the given options, then appends
            // the symbol with no space. For example, a result formatted as "2.5" with symbol "kg"
            // shows "2.5kg".
            var conversion = unitConverterModel.Convert(value);
            var conversionText = DoubleFormatter.Format(numberFormatOptions)(conversion);
            viewModel.ConvertedDisplayViewModel.DisplayText = conversionText + symbol;
        }

        internal static void UpdateHighlights(this UnitsCalculatorViewModel viewModel, Content currentContent, bool isConvertFromHighlighted)
        {
            // Highlights apply only while Content.Units is visible, and then exactly one side is
            // highlighted.
            if (currentContent == Content.Units)
            {
                viewModel.IsConvertFromHighlighted = isConvertFromHighlighted;
                viewModel.IsConvertToHighlighted = !isConvertFromHighlighted;
            }
            else
            {
                // With any other content showing, both sides are cleared so neither looks
                // selected.
                viewModel.IsConvertFromHighlighted = viewModel.IsConvertToHighlighted = false;
            }
        }
    }
}
