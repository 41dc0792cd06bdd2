/*
 * One currency row in the picker. Its code, localised name and flag name are fixed at
 * construction, while the Conversion text can change and raises a notification.
 */
using System;
using Calculator2.Common;
using Calculator2.Domain.Currencies;

namespace Calculator2.Views.MainPage.Calculators.Currency
{
    public class CurrencyViewModel : NotifyingModel, IComparable<CurrencyViewModel>
    {
        private string _conversion = string.Empty;

        public CurrencyViewModel(CurrencyCode currencyCode, string name)
        {
            CurrencyCode = currencyCode;
            Name = name;
            Code = currencyCode.ToString();
            FlagName = CurrencyCodeToFlagNameConverter.FlagNameFor(currencyCode);
        }

        internal CurrencyCode CurrencyCode { get; }
        public string Name { get; }
        public string Code { get; }
        public string FlagName { get; }

        public string Conversion
        {
            get => _conversion;
            internal set => SetPropertyAndNotifyChange(ref _conversion, value);
        }

        /// <summary>
        /// Orders by Name using string's culture-sensitive comparison, so sorting lists currencies
        /// by localised name rather than by code.
        /// </summary>
        public int CompareTo(CurrencyViewModel other)
        {
            return Name.CompareTo(other.Name);
        }
    }
}
