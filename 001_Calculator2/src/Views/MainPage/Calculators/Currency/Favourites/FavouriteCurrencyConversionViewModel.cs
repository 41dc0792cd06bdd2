/*
 * Represents one saved currency conversion. Its name and flag names are taken from the conversion
 * at construction. The conversion text starts empty and is recomputed through UpdateConversion,
 * which raises a change notification. The delete command forwards the wrapped conversion to a
 * callback that the owning list assigns.
 */
using System;
using System.Windows.Input;
using Calculator2.Common;
using Calculator2.Domain.CurrencyConverter;

namespace Calculator2.Views.MainPage.Calculators.Currency.Favourites
{
    public class FavouriteCurrencyConversionViewModel : NotifyingModel
    {
        /// <summary>
        /// Starts empty rather than null, so bindings show nothing until the first UpdateConversion
        /// call.
        /// </summary>
        private string _conversion = string.Empty;

        internal FavouriteCurrencyConversionViewModel(CurrencyConversion currencyConversion)
        {
            // The lambda reads CurrencyConversion only when the command runs, after that property
            // has been assigned below.
            DeleteCommand = new RelayCommand(() => { OnDelete(CurrencyConversion); });

            ConvertFromFlagName = CurrencyCodeToFlagNameConverter.FlagNameFor(currencyConversion.ConvertFromCode);
            ConvertToFlagName = CurrencyCodeToFlagNameConverter.FlagNameFor(currencyConversion.ConvertToCode);
            ConversionName = currencyConversion.ConversionName;

            CurrencyConversion = currencyConversion;
        }

        internal CurrencyConversion CurrencyConversion { get; }
        internal Action<CurrencyConversion> OnDelete { get; set; }
        public string ConversionName { get; }
        public string ConvertFromFlagName { get; }
        public string ConvertToFlagName { get; }

        public string Conversion
        {
            get { return _conversion; }
            private set { this.SetPropertyAndNotifyChange(ref _conversion, value); }
        }

        public ICommand DeleteCommand { get; }

        internal void UpdateConversion(ConvertCurrency convertCurrency)
        {
            // The text comes from the conversion itself, using the rate function passed in.
            Conversion = CurrencyConversion.ConstructConversion(convertCurrency);
        }
    }
}
