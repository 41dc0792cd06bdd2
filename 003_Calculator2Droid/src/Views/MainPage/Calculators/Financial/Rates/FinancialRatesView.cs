/*
 * Shows and edits a set of financial rates and two payment options, keeping them in step with a
 * rates view model in both directions. The constructor inflates the layout, finds the text fields,
 * their error-showing layouts and two dropdowns, and fills each dropdown from a string-array
 * resource. BindTo copies the current markup, discount, tax, schedule and timing values into the
 * views. It then subscribes so that view-model changes update the nominal and annual equivalent
 * fields and each field's error state. User edits and dropdown picks go back through the view
 * model's Change methods. Dispose ends those subscriptions and releases the views and adapters.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Calculator2.Common;
using Calculator2.Core.Financial;
using Calculator2.Views.MainPage.Calculators.Financial.Rates;
using Google.Android.Material.TextField;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Calculator2.Droid.Views.MainPage.Calculators.Financial.Rates
{
    internal sealed class FinancialRatesView : FrameLayout
    {
        private readonly TextInputEditText _annualEquivalentEditText;
        private readonly TextInputLayout _annualEquivalentLayout;
        private readonly TextInputEditText _discountEditText;
        private readonly TextInputLayout _discountLayout;
        private readonly TextInputEditText _markupEditText;
        private readonly TextInputLayout _markupLayout;
        private readonly TextInputEditText _nominalEditText;
        private readonly TextInputLayout _nominalLayout;
        /// <summary>
        /// Item order here defines the payment-timing mapping: position 0 means not in advance,
        /// position 1 means in advance.
        /// </summary>
        private readonly ArrayAdapter _paymentDueAdapter;
        private readonly AutoCompleteTextView _paymentDueDropdown;
        /// <summary>
        /// A position in this adapter is cast directly to PaymentSchedule, so the resource array's
        /// order must match the enum's numeric values.
        /// </summary>
        private readonly ArrayAdapter _paymentScheduleAdapter;
        private readonly AutoCompleteTextView _paymentScheduleDropdown;
        private readonly TextInputEditText _taxEditText;
        private readonly TextInputLayout _taxLayout;
        private IDisposable _subscriptions;

        public FinancialRatesView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var view = Inflate(Context, Resource.Layout.view_financial_rates, this);

            _annualEquivalentEditText = view.FindViewById<TextInputEditText>(Resource.Id.annual_equivalent_edit_text);
            _annualEquivalentLayout = view.FindViewById<TextInputLayout>(Resource.Id.annual_equivalent_layout);
            _discountEditText = view.FindViewById<TextInputEditText>(Resource.Id.discount_edit_text);
            _discountLayout = view.FindViewById<TextInputLayout>(Resource.Id.discount_layout);
            _markupEditText = view.FindViewById<TextInputEditText>(Resource.Id.markup_edit_text);
            _markupLayout = view.FindViewById<TextInputLayout>(Resource.Id.markup_layout);
            _nominalEditText = view.FindViewById<TextInputEditText>(Resource.Id.nominal_edit_text);
            _nominalLayout = view.FindViewById<TextInputLayout>(Resource.Id.nominal_layout);
            _paymentDueDropdown = view.FindViewById<AutoCompleteTextView>(Resource.Id.payment_due_dropdown);
            _paymentScheduleDropdown = view.FindViewById<AutoCompleteTextView>(Resource.Id.payment_schedule_dropdown);
            _taxEditText = view.FindViewById<TextInputEditText>(Resource.Id.tax_edit_text);
            _taxLayout = view.FindViewById<TextInputLayout>(Resource.Id.tax_layout);

            // The adapters are kept in fields so BindTo can look up a label by position when
            // showing the current selection.
            _paymentScheduleAdapter = ArrayAdapter.CreateFromResource(Context, Resource.Array.financial_payment_schedule_collection, Resource.Layout.item_dropdown);
            _paymentScheduleDropdown.Adapter = _paymentScheduleAdapter;

            _paymentDueAdapter = ArrayAdapter.CreateFromResource(Context, Resource.Array.financial_payment_due_collection, Resource.Layout.item_dropdown);
            _paymentDueDropdown.Adapter = _paymentDueAdapter;
        }

        public void BindTo(FinancialRatesViewModel viewModel)
        {
            // These three are assigned before any subscription in this method exists, so the view
            // model's Change methods are not triggered by them from here. Nominal and annual
            // equivalent rates are written only by the change subscriptions below.
            _markupEditText.Text = viewModel.MarkupRate;
            _discountEditText.Text = viewModel.DiscountRate;
            _taxEditText.Text = viewModel.TaxRate;

            // The enum's numeric value is used as the adapter position, e.g. a schedule valued 2
            // shows the array's third label. Passing false to SetText keeps the dropdown from
            // filtering its list to the new text.
            var paymentScheduleIndex = (int)viewModel.PaymentSchedule;
            _paymentScheduleDropdown.SetText(_paymentScheduleAdapter.GetItem(paymentScheduleIndex).ToString(), false);

            // True selects item 1 and false selects item 0, the same mapping the item-selected
            // handler below reverses.
            var isPaymentInAdvanceIndex = viewModel.IsPaymentInAdvance ? 1 : 0;
            _paymentDueDropdown.SetText(_paymentDueAdapter.GetItem(isPaymentInAdvanceIndex).ToString(), false);

            // A single property-change stream from the view model feeds every view-model-to-view
            // subscription below.
            var changed = viewModel.ObserveProperties();

            // Nominal and annual equivalent fields are written only while they lack focus, so the
            // field the user is typing in is not overwritten mid-edit while the other field
            // follows. An invalid flag sets the layout's Error to one space, which puts the layout
            // in its error state with no readable message; null clears it. Edits pass the raw text
            // to the view model. Dropdown picks pass the list position, cast to PaymentSchedule or
            // compared with 1 for payment in advance.
            _subscriptions = new CompositeDisposable
            {
                changed
                    .SelectDistinct(vm => vm.NominalRate)
                    .Where(_ => !_nominalEditText.HasFocus)
                    .Subscribe(rate => _nominalEditText.Text = rate),
                changed
                    .SelectDistinct(vm => vm.AnnualEquivalentRate)
                    .Where(_ => !_annualEquivalentEditText.HasFocus)
                    .Subscribe(rate => _annualEquivalentEditText.Text = rate),
                changed
                    .SelectDistinct(vm => vm.IsMarkupRateValid)
                    .Subscribe(valid => _markupLayout.Error = valid ? null : " "),
                changed
                    .SelectDistinct(vm => vm.IsDiscountRateValid)
                    .Subscribe(valid => _discountLayout.Error = valid ? null : " "),
                changed
                    .SelectDistinct(vm => vm.IsTaxRateValid)
                    .Subscribe(valid => _taxLayout.Error = valid ? null : " "),
                changed
                    .SelectDistinct(vm => vm.IsNominalRateValid)
                    .Subscribe(valid => _nominalLayout.Error = valid ? null : " "),
                changed
                    .SelectDistinct(vm => vm.IsAnnualEquivalentRateValid)
                    .Subscribe(valid => _annualEquivalentLayout.Error = valid ? null : " "),
                _markupEditText.ObserveTextChanged().Subscribe(e => viewModel.ChangeMarkupRate(e.Text.ToString())),
                _discountEditText.ObserveTextChanged().Subscribe(e => viewModel.ChangeDiscountRate(e.Text.ToString())),
                _taxEditText.ObserveTextChanged().Subscribe(e => viewModel.ChangeTaxRate(e.Text.ToString())),
                _nominalEditText.ObserveTextChanged().Subscribe(e => viewModel.ChangeNominalRate(e.Text.ToString())),
                _annualEquivalentEditText.ObserveTextChanged().Subscribe(e => viewModel.ChangeAnnualEquivalentRate(e.Text.ToString())),
                _paymentScheduleDropdown.ObserveItemSelected().Subscribe(e => viewModel.ChangePaymentSchedule((PaymentSchedule)e.Position)),
                _paymentDueDropdown.ObserveItemSelected().Subscribe(e => viewModel.ChangeIsPaymentInAdvance(e.Position == 1)),
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null-conditional is needed because BindTo may never have run. Subscriptions
                // end before the views they write to are released.
                _subscriptions?.Dispose();

                _annualEquivalentEditText.Dispose();
                _annualEquivalentLayout.Dispose();
                _discountEditText.Dispose();
                _discountLayout.Dispose();
                _markupEditText.Dispose();
                _markupLayout.Dispose();
                _nominalLayout.Dispose();
                _nominalEditText.Dispose();
                _paymentDueAdapter.Dispose();
                _paymentDueDropdown.Dispose();
                _paymentScheduleAdapter.Dispose();
                _paymentScheduleDropdown.Dispose();
                _taxEditText.Dispose();
                _taxLayout.Dispose();
            }

            // Base disposal runs on both paths, so the FrameLayout's own cleanup still happens.
            base.Dispose(disposing);
        }
    }
}
