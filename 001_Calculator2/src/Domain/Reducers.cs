/*
 * Combines the application's slice reducers into one root reducer that turns a State and an action
 * into a new State. Every calculator slice is reduced on every action, whichever calculator is
 * showing. Each goes through the shared calculator reducer with its own mode-specific reducer and
 * with dependencies built from the incoming preferences. The reduced slice of the current
 * calculator then supplies the display text, value and status that the history and memory reducers
 * take. The remaining slices are reduced independently, and all results are gathered into a fresh
 * State.
 */
using System;
using System.Collections.Immutable;
using Calculator2.Core;
using Calculator2.Core.Decimal;
using Calculator2.Core.Double;
using Calculator2.Core.Long;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.Calculator.Basic;
using Calculator2.Domain.Calculator.Currency;
using Calculator2.Domain.Calculator.Financial;
using Calculator2.Domain.Calculator.Programmer;
using Calculator2.Domain.Calculator.Scientific;
using Calculator2.Domain.Calculator.Units;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Domain.CurrencyConverter;
using Calculator2.Domain.ExchangeRates;
using Calculator2.Domain.History;
using Calculator2.Domain.MainPage;
using Calculator2.Domain.Memory;
using Calculator2.Domain.Navigation;
using Calculator2.Domain.Preferences;
using Calculator2.Domain.UnitConverter;
using Flux;

namespace Calculator2.Domain
{
    /// <summary>
    /// Stateless holder for the root reduce function; it keeps no fields, so its result depends
    /// only on the state and action passed in.
    /// </summary>
    internal static class Reducers
    {
        /// <summary>
        /// Builds a new State from reduced slices and only reads the incoming one. Reducers that
        /// need values from other slices get them as arguments, so call order matters wherever one
        /// result feeds another, as with the page mode further down.
        /// </summary>
        public static State Reduce(State state, IReduxAction action)
        {
            // Dependencies are built from state.Preferences as it was before this action. An
            // action that changes preferences therefore affects calculator reduction only from the
            // next action onward.
            var reducedBasicCalculatorState = Calculator.Reducers.Reduce(
                state.BasicCalculatorState,
                action,
                Calculator.Basic.Reducers.Reduce,
                state.Preferences.ToBasicDependencies());

            var reducedFinancialCalculatorState = Calculator.Reducers.Reduce(
                state.FinancialCalculatorState,
                action,
                Calculator.Financial.Reducers.Reduce,
                state.Preferences.ToFinancialDependencies());

            // The programmer calculator is generic over long, while basic, financial and currency
            // use decimal and scientific and units use double, matching the State constructor's
            // parameter types.
            var reducedProgrammerCalculatorState = Calculator.Reducers.Reduce(
                state.ProgrammerCalculatorState,
                action,
                Calculator.Programmer.Reducers.Reduce,
                state.Preferences.ToProgrammerDependencies());

            var reducedScientificCalculatorState = Calculator.Reducers.Reduce(
                state.ScientificCalculatorState,
                action,
                Calculator.Scientific.Reducers.Reduce,
                state.Preferences.ToScientificDependencies());

            var reducedCurrencyCalculatorState = Calculator.Reducers.Reduce(
                state.CurrencyCalculatorState,
                action,
                Calculator.Currency.Reducers.Reduce,
                state.Preferences.ToCurrencyDependencies());

            var reducedUnitsCalculatorState = Calculator.Reducers.Reduce(
                state.UnitsCalculatorState,
                action,
                Calculator.Units.Reducers.Reduce,
                state.Preferences.ToUnitsDependencies());

            // These four values describe the current calculator after reduction. They are set once
            // in the switch so that history and memory see the same result.
            string resultDisplay;
            string resultValue;
            string resultNegatedValue;
            CalculationActionStatus lastActionStatus;

            // The current calculator comes from the incoming navigation stack, not from the
            // reduced navigation model. For an action that changes navigation, the values below
            // therefore come from the calculator that was current before it.
            switch (state.CurrentCalculator())
            {
                case Calculator.Calculator.Basic:
                    // The display text is the pending expression followed directly by the
                    // formatted value; no separator is inserted here.
                    resultDisplay = reducedBasicCalculatorState.Calculator.Expression +
                                    Calculator.Selectors.DecimalDisplay(reducedBasicCalculatorState.Calculator,
                                        state.Preferences.BasicNumberFormatOptions());
                    resultValue = reducedBasicCalculatorState.Calculator.ValueAsInvariantString();
                    resultNegatedValue = reducedBasicCalculatorState.Calculator.NegatedValueAsInvariantString();
                    lastActionStatus = reducedBasicCalculatorState.LastActionStatus;
                    break;
                case Calculator.Calculator.Financial:
                    resultDisplay = reducedFinancialCalculatorState.Calculator.Expression +
                                    Calculator.Selectors.DecimalDisplay(reducedFinancialCalculatorState.Calculator,
                                        state.Preferences.FinancialNumberFormatOptions());
                    resultValue = reducedFinancialCalculatorState.Calculator.ValueAsInvariantString();
                    resultNegatedValue = reducedFinancialCalculatorState.Calculator.NegatedValueAsInvariantString();
                    lastActionStatus = reducedFinancialCalculatorState.LastActionStatus;
                    break;
                case Calculator.Calculator.Programmer:
                    // Programmer mode formats its decimal display with the basic number format
                    // options. It calls DecimalDisplay on the calculator itself rather than
                    // through Calculator.Selectors.
                    resultDisplay = reducedProgrammerCalculatorState.Calculator.Expression +
                                    reducedProgrammerCalculatorState.Calculator.DecimalDisplay(
                                        state.Preferences.BasicNumberFormatOptions());
                    resultValue = reducedProgrammerCalculatorState.Calculator.ValueAsInvariantString();
                    resultNegatedValue = reducedProgrammerCalculatorState.Calculator.NegatedValueAsInvariantString();
                    lastActionStatus = reducedProgrammerCalculatorState.LastActionStatus;
                    break;
                case Calculator.Calculator.Scientific:
                    resultDisplay = reducedScientificCalculatorState.Calculator.Expression +
                                    Calculator.Selectors.DoubleDisplay(reducedScientificCalculatorState.Calculator,
                                        state.Preferences.ScientificNumberFormatOptions());
                    resultValue = reducedScientificCalculatorState.Calculator.ValueAsInvariantString();
                    resultNegatedValue = reducedScientificCalculatorState.Calculator.NegatedValueAsInvariantString();
                    lastActionStatus = reducedScientificCalculatorState.LastActionStatus;
                    break;
                case Calculator.Calculator.Currency:
                    // Currency uses the financial options and units the scientific options, the
                    // same pairing that State.NumberFormatOptions applies.
                    resultDisplay = reducedCurrencyCalculatorState.Calculator.Expression +
                                    Calculator.Selectors.DecimalDisplay(reducedCurrencyCalculatorState.Calculator,
                                        state.Preferences.FinancialNumberFormatOptions());
                    resultValue = reducedCurrencyCalculatorState.Calculator.ValueAsInvariantString();
                    resultNegatedValue = reducedCurrencyCalculatorState.Calculator.NegatedValueAsInvariantString();
                    lastActionStatus = reducedCurrencyCalculatorState.LastActionStatus;
                    break;
                case Calculator.Calculator.Units:
                    resultDisplay = reducedUnitsCalculatorState.Calculator.Expression +
                                    Calculator.Selectors.DoubleDisplay(reducedUnitsCalculatorState.Calculator,
                                        state.Preferences.ScientificNumberFormatOptions());
                    resultValue = reducedUnitsCalculatorState.Calculator.ValueAsInvariantString();
                    resultNegatedValue = reducedUnitsCalculatorState.Calculator.NegatedValueAsInvariantString();
                    lastActionStatus = reducedUnitsCalculatorState.LastActionStatus;
                    break;
                // Reached only if CurrentCalculator yields a value outside the six handled cases;
                // the whole reduction then throws and no new state is produced.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // History gets the display text, the invariant-culture value string and the status of
            // the action just reduced for the current calculator.
            var reducedHistory = History.Reducers.Reduce(state.History, action, resultDisplay, resultValue, lastActionStatus);

            // Memory receives the value and its negation as invariant-culture strings rather than
            // typed numbers, so the same call serves the decimal, long and double calculators.
            var reducedMemory = Memory.Reducers.Reduce(state.Memory, action, resultValue, resultNegatedValue);

            // The main page must be reduced before the calculator page, because the calculator
            // page reducer takes the new page mode.
            var reducedMainPageModel = MainPage.Reducers.Reduce(state.MainPageModel, action);

            // Combines the pre-action current calculator with the post-action page mode.
            var reducedCalculatorPageState = CalculatorPage.Reducers.Reduce(
                state.CalculatorPageState,
                action,
                state.CurrentCalculator(),
                reducedMainPageModel.PageMode);

            var reducedExchangeRates = ExchangeRates.Reducers.Reduce(state.ExchangeRates, action);

            var reducedCurrencyConverterModel = CurrencyConverter.Reducers.Reduce(
                state.CurrencyConverterModel,
                action);

            var reducedFavouriteCurrencyConversionsModel = FavouriteCurrencyConversions.Reducers.Reduce(
                state.FavouriteCurrencyConversionsModel,
                action);

            var reducedFavouriteUnitConversionsModel = FavouriteUnitConversions.Reducers.Reduce(
                state.FavouriteUnitConversionsModel,
                action);

            // ReduceRate returns a function rather than a FinancialRateInfo; that function is
            // invoked inside the constructor call below.
            var reducedFinancialRateInfo = Calculator.Financial.Reducers.ReduceRate(
                state.FinancialRateInfo,
                action);

            var reducedNavigationModel = Navigation.Reducers.Reduce(
                state.NavigationModel,
                action);

            var reducedPreferences = Preferences.Reducers.Reduce(state.Preferences, action);

            var reducedProductsModel = Products.Reducers.Reduce(state.ProductsModel, action);

            var reducedScientificDisplayMode = Calculator.Scientific.Reducers.ReduceDisplayMode(state.ScientificDisplayMode, action);

            var reducedUnitConverterModel = UnitConverter.Reducers.Reduce(state.UnitConverterModel, action);

            // Arguments follow the State constructor's order by position. Several share a type
            // (three CalculatorState<decimal> and two CalculatorState<double>), so a swap would
            // still compile while mixing slices. The rate function is applied to the financial
            // calculator value from the incoming state, not the reduced one.
            return new State(
                reducedBasicCalculatorState,
                reducedFinancialCalculatorState,
                reducedProgrammerCalculatorState,
                reducedScientificCalculatorState,
                reducedCurrencyCalculatorState,
                reducedUnitsCalculatorState,
                reducedCalculatorPageState,
                reducedMainPageModel,
                reducedExchangeRates,
                reducedCurrencyConverterModel,
                reducedFavouriteCurrencyConversionsModel,
                reducedFavouriteUnitConversionsModel,
                reducedFinancialRateInfo(state.FinancialCalculatorState.Calculator.Value),
                reducedHistory,
                reducedMemory,
                reducedNavigationModel,
                reducedPreferences,
                reducedProductsModel,
                reducedScientificDisplayMode,
                reducedUnitConverterModel);
        }
    }
}
