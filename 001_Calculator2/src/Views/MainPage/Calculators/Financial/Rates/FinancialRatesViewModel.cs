/*
 * Backs the financial rates form. Each rate is kept as display text with a validity flag,
 * alongside the payment timing and schedule. The Change methods take user input, parse it and
 * record validity. Only when the input is valid and differs from the shown text do they pass the
 * parsed value to the matching callback. They never write the text properties themselves: those
 * are set through internal setters by the store subscriptions in
 * FinancialRatesViewModelExtensions. A change therefore shows on screen only after it comes back
 * from the state.
 */
using System;
using Calculator2.Common;

namespace Calculator2.Views.MainPage.Calculators.Financial.Rates
{
    public class FinancialRatesViewModel : NotifyingModel
    {
        /// <summary>
        /// Every rate starts as the text "0" and counts as valid until some input fails to parse.
        /// </summary>
        private string _annualEquivalentRate = "0";
        private bool _annualEquivalentRateValid = true;
        private string _discountRate = "0";
        private bool _discountRateValid = true;
        private string _markupRate = "0";
        private bool _markupRateValid = true;
        private string _nominalRate = "0";
        private bool _nominalRateValid = true;
        private bool _paymentInAdvance;
        private Core.Financial.PaymentSchedule _paymentSchedule;
        private string _taxRate = "0";
        private bool _taxRateValid = true;
        internal Action<decimal> OnTaxRateChange { get; set; }
        internal Action<decimal> OnMarkupRateChange { get; set; }
        internal Action<decimal> OnDiscountRateChange { get; set; }
        internal Action<decimal> OnNominalRateChange { get; set; }
        internal Action<decimal> OnAnnualEquivalentRateChange { get; set; }
        internal Action<Core.Financial.PaymentType> OnPaymentTypeChange { get; set; }
        internal Action<Core.Financial.PaymentSchedule> OnPaymentScheduleChange { get; set; }
        /// <summary>
        /// Unlike the other callbacks, this one has a public getter, and nothing in this class
        /// invokes it.
        /// </summary>
        public Action<bool> OnTextBoxFocusChange { get; internal set; }
        public string TaxRate
        {
            get => _taxRate;
            internal set => SetPropertyAndNotifyChange(ref _taxRate, value);
        }
        public string MarkupRate
        {
            get => _markupRate;
            internal set => SetPropertyAndNotifyChange(ref _markupRate, value);
        }
        public string DiscountRate
        {
            get => _discountRate;
            internal set => SetPropertyAndNotifyChange(ref _discountRate, value);
        }
        public string NominalRate
        {
            get => _nominalRate;
            internal set => SetPropertyAndNotifyChange(ref _nominalRate, value);
        }
        public string AnnualEquivalentRate
        {
            get => _annualEquivalentRate;
            internal set => SetPropertyAndNotifyChange(ref _annualEquivalentRate, value);
        }
        public bool IsPaymentInAdvance
        {
            get => _paymentInAdvance;
            internal set => SetPropertyAndNotifyChange(ref _paymentInAdvance, value);
        }
        public Core.Financial.PaymentSchedule PaymentSchedule
        {
            get => _paymentSchedule;
            internal set => SetPropertyAndNotifyChange(ref _paymentSchedule, value);
        }
        /// <summary>
        /// These validity flags have private setters, so only the Change methods below update them.
        /// </summary>
        public bool IsTaxRateValid
        {
            get => _taxRateValid;
            private set => SetPropertyAndNotifyChange(ref _taxRateValid, value);
        }
        public bool IsMarkupRateValid
        {
            get => _markupRateValid;
            private set => SetPropertyAndNotifyChange(ref _markupRateValid, value);
        }
        public bool IsDiscountRateValid
        {
            get => _discountRateValid;
            private set => SetPropertyAndNotifyChange(ref _discountRateValid, value);
        }
        public bool IsNominalRateValid
        {
            get => _nominalRateValid;
            private set => SetPropertyAndNotifyChange(ref _nominalRateValid, value);
        }
        public bool IsAnnualEquivalentRateValid
        {
            get => _annualEquivalentRateValid;
            private set => SetPropertyAndNotifyChange(ref _annualEquivalentRateValid, value);
        }

        /// <summary>
        /// decimal.TryParse uses the current culture. With TaxRate at "5": input "5" is valid but
        /// fires nothing, "5.0" fires with 5.0, and "abc" marks the rate invalid and fires nothing.
        /// The check compares text, so an equal number written another way still fires.
        /// </summary>
        public void ChangeTaxRate(string rate)
        {
            IsTaxRateValid = decimal.TryParse(rate, out decimal taxRate);
            if (IsTaxRateValid && rate != TaxRate) OnTaxRateChange.Invoke(taxRate);
        }

        public void ChangeMarkupRate(string rate)
        {
            IsMarkupRateValid = decimal.TryParse(rate, out decimal markupRate);
            if (IsMarkupRateValid && rate != MarkupRate) OnMarkupRateChange.Invoke(markupRate);
        }

        public void ChangeDiscountRate(string rate)
        {
            IsDiscountRateValid = decimal.TryParse(rate, out decimal discountRate);
            if (IsDiscountRateValid && rate != DiscountRate) OnDiscountRateChange.Invoke(discountRate);
        }

        /// <summary>
        /// The annual equivalent rate is derived from the nominal rate. A valid new nominal rate
        /// therefore clears any invalid mark on the annual rate, and ChangeAnnualEquivalentRate
        /// does the reverse.
        /// </summary>
        public void ChangeNominalRate(string rate)
        {
            IsNominalRateValid = decimal.TryParse(rate, out decimal nominalRate);
            if (IsNominalRateValid && rate != NominalRate)
            {
                IsAnnualEquivalentRateValid = true;
                OnNominalRateChange.Invoke(nominalRate);
            }
        }

        public void ChangeAnnualEquivalentRate(string rate)
        {
            IsAnnualEquivalentRateValid = decimal.TryParse(rate, out decimal annualEquivalentRate);
            if (IsAnnualEquivalentRateValid && rate != AnnualEquivalentRate)
            {
                IsNominalRateValid = true;
                OnAnnualEquivalentRateChange.Invoke(annualEquivalentRate);
            }
        }

        /// <summary>
        /// True maps to PaymentType.Advance and false to Arrears. The callback fires only when the
        /// value differs from the current IsPaymentInAdvance.
        /// </summary>
        public void ChangeIsPaymentInAdvance(bool value)
        {
            if (value != IsPaymentInAdvance) OnPaymentTypeChange.Invoke(value ? Core.Financial.PaymentType.Advance : Core.Financial.PaymentType.Arrears);
        }

        /// <summary>
        /// Fires only for a schedule different from the current one, so choosing the current
        /// schedule again does nothing.
        /// </summary>
        public void ChangePaymentSchedule(Core.Financial.PaymentSchedule value)
        {
            if (value != PaymentSchedule) OnPaymentScheduleChange.Invoke(value);
        }
    }
}
