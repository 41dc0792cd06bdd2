/*
 * Holds the currency calculator's display state and the helpers that fill it from store values.
 * The class adds flag names and a decimal separator to the shared converter properties, and each
 * setter raises a change notification through SetPropertyAndNotifyChange. The extension methods
 * are what the orchestrator's subscriptions call. They turn a currency code into a name and a
 * flag, a raw calculator value into formatted converted text, and the page's content mode into
 * which side is highlighted.
 */
using Calculator2.Common;
using Calculator2.Domain;
using Calculator2.Domain.CurrencyConverter;
using Calculator2.Domain.ExchangeRates;
using Calculator2.Views.MainPage.Calculators.Currency.Favourites;
using Calculator2.Views.MainPage.Calculators.Currency.GroupedCurrencies;

namespace Calculator2.Views.MainPage.Calculators.Currency
{
    public sealed class CurrencyCalculatorViewModel : ConverterViewModel
    {
        /// <summary>
        /// These fields start as empty strings, so the getters return an empty string, not null,
        /// before the first update arrives.
        /// </summary>
        private string _convertFromFlagName = string.Empty;
        private string _convertToFlagName = string.Empty;
        private string _currencyDecimalSeparator = string.Empty;

        public string ConvertFromFlagName
        {
            get => _convertFromFlagName;
            internal set => SetPropertyAndNotifyChange(ref _convertFromFlagName, value);
        }
        public string ConvertToFlagName
        {
            get => _convertToFlagName;
            internal set => SetPropertyAndNotifyChange(ref _convertToFlagName, value);
        }
        public string CurrencyDecimalSeparator
        {
            get => _currencyDecimalSeparator;
            internal set => SetPropertyAndNotifyChange(ref _currencyDecimalSeparator, value);
        }

        /// <summary>
        /// Both child view models are assigned once, in the orchestrator's object initializer.
        /// </summary>
        public GroupedCurrenciesViewModel GroupedCurrenciesViewModel { get; internal set; }
        public FavouriteCurrencyConversionsViewModel FavouriteCurrencyConversionsViewModel { get; internal set; }
    }
    
    internal static class CurrencyCalculatorViewModelExtensions
    {
        /// <summary>
        /// Converts the value with the given delegate, then formats the result with the target
        /// currency's NumberFormatInfo and the format options. Only OverflowException, from either
        /// the conversion or the formatting, is caught. In that case the converted display shows
        /// the out-of-scope message instead of a number. Other exceptions propagate.
        /// </summary>
        internal static void UpdateConversion(
            this CurrencyCalculatorViewModel viewModel,
            ConvertCurrency convertCurrency,
            Domain.Currencies.CurrencyCode convertFromCode,
            Domain.Currencies.CurrencyCode convertToCode,
            decimal calculatorModelValue,
            Core.NumberFormatOptions numberFormatOptions,
            System.Globalization.NumberFormatInfo numberFormatInfo,
            Views.Resources.IResourceLoader resourceLoader)
        {
            try
            {
                var convertedValue = convertCurrency(calculatorModelValue, convertFromCode, convertToCode);
                viewModel.ConvertedDisplayViewModel.DisplayText =
                    Core.Currency.CurrencyFormatter
                        .Format(numberFormatOptions, numberFormatInfo)
                        .Invoke(convertedValue);
            }
            catch (System.OverflowException)
            {
                viewModel.ConvertedDisplayViewModel.DisplayText =
                    resourceLoader.GetString(Domain.Resources.ResourceKey.ErrorMessageResultOutOfScope);
            }
        }

        /// <summary>
        /// Sets the from-side name from the localised resource and its flag from
        /// CurrencyCodeToFlagNameConverter; UpdateConvertToCurrency does the same for the to side.
        /// </summary>
        internal static void UpdateConvertFromCurrency(
            this CurrencyCalculatorViewModel viewModel,
            Domain.Currencies.CurrencyCode currencyCode,
            Views.Resources.IResourceLoader resourceLoader)
        {
            viewModel.ConvertFromName = resourceLoader.GetCurrencyString(currencyCode);
            viewModel.ConvertFromFlagName = CurrencyCodeToFlagNameConverter.FlagNameFor(currencyCode);
        }

        internal static void UpdateConvertToCurrency(
            this CurrencyCalculatorViewModel viewModel,
            Domain.Currencies.CurrencyCode currencyCode,
            Views.Resources.IResourceLoader resourceLoader)
        {
            viewModel.ConvertToName = resourceLoader.GetCurrencyString(currencyCode);
            viewModel.ConvertToFlagName = CurrencyCodeToFlagNameConverter.FlagNameFor(currencyCode);
        }

        /// <summary>
        /// While the currency list is shown, exactly one side is highlighted: the from side if it
        /// is selected, otherwise the to side. In every other content mode neither side is.
        /// </summary>
        internal static void UpdateHighlights(this CurrencyCalculatorViewModel viewModel,
            Domain.CalculatorPage.Content currentContent, bool isConvertFromHighlighted)
        {
            if (currentContent == Domain.CalculatorPage.Content.Currencies)
            {
                viewModel.IsConvertFromHighlighted = isConvertFromHighlighted;
                viewModel.IsConvertToHighlighted = !isConvertFromHighlighted;
            }
            else
            {
                viewModel.IsConvertFromHighlighted = viewModel.IsConvertToHighlighted = false;
            }
        }
    }
}
