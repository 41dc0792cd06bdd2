/*
 * Keeps each listed currency's rate text current. Whenever the rates, the source currency, its
 * number format or the rates' update time change, every currency view model is given the worth of
 * one source unit in its own currency.
 */
using System;
using System.Globalization;
using Flux;
using Calculator2.Common;
using Calculator2.Domain;
using Calculator2.Domain.Currencies;
using Calculator2.Domain.CurrencyConverter;
using Calculator2.Domain.Memory;

namespace Calculator2.Views.MainPage.Calculators.Currency.GroupedCurrencies
{
    internal static class GroupedCurrenciesViewModelExtensions
    {
        public static IDisposable CreateSubscription(this GroupedCurrenciesViewModel viewModel, IStore<State> store)
        {
            return (store
                .ObserveState(state => new
                {
                    state.ExchangeRates,
                    state.CurrencyConverterModel.ConvertFromCode, 
                    state.CurrencyConverterModel.ConvertFromCurrency.NumberFormatInfo,
                    state.ExchangeRates.LastUpdated
                })
                .SubscribeForUI(state =>
                {
                    viewModel.UpdateConversions(new ConvertCurrency(state.ExchangeRates.Convert), state.ConvertFromCode, state.NumberFormatInfo);
                }));
        }

        private static void UpdateConversions(this GroupedCurrenciesViewModel viewModel, ConvertCurrency convertCurrency, CurrencyCode currencyCode, NumberFormatInfo numberFormatInfo)
        {
            foreach(var currencyViewModel in viewModel.CurrencyViewModels)
            {
                // Exactly one unit is converted, so the result is a rate. For example, if one
                // source unit converts to 0.85 target units, convertToAmount is 0.85.
                var convertToAmount = convertCurrency(1M, currencyCode, currencyViewModel.CurrencyCode);
                var convertToCurrency = Currencies.Currency(currencyViewModel.CurrencyCode);
                // Each side is formatted with its own currency's number format, the source with
                // the source format and the target with the target format.
                currencyViewModel.Conversion = CurrencyConversionFormatter.Format(1M, convertToAmount, numberFormatInfo, convertToCurrency.NumberFormatInfo);
            }
        }
    }
}
