/*
 * Hosts a panel of financial function buttons and turns each tap into a call on the functions view
 * model's calculator action command. The constructor inflates the layout and looks up all fifteen
 * buttons by resource id. BindTo subscribes to each button's click stream and keeps those
 * subscriptions in one composite disposable. Dispose releases that composite first and then the
 * button wrappers. Taps reach the view model only after BindTo has run, and every button shares
 * the same command, told apart only by the string argument it passes.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Calculator2.Core;
using Calculator2.Views.MainPage.Calculators.Functions;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace Calculator2.Droid.Views.MainPage.Calculators.Financial.Functions
{
    /// <summary>
    /// It derives from FrameLayout and takes the (Context, IAttributeSet) constructor, the
    /// signature Android calls when the view is declared in an XML layout.
    /// </summary>
    internal sealed class FinancialFunctionsView : FrameLayout
    {
        private readonly Button _annuityPaymentButton;
        private readonly Button _annuityTermButton;
        private readonly Button _compoundInterestButton;
        private readonly Button _futureValueOfAnnuityButton;
        private readonly Button _futureValueOfInvestmentButton;
        private readonly Button _investmentTermButton;
        private readonly Button _loanAmountButton;
        private readonly Button _loanPaymentButton;
        private readonly Button _loanTermButton;
        private readonly Button _periodsToYearsButton;
        private readonly Button _perpetuityPaymentButton;
        private readonly Button _presentValueOfInvestmentButton;
        private readonly Button _presentValueOfPerpetuityButton;
        private readonly Button _simpleInterestButton;
        private readonly Button _yearsToPeriodsButton;
        /// <summary>
        /// Stays null until BindTo runs; it holds every click subscription so Dispose can end them
        /// together.
        /// </summary>
        private IDisposable _subscriptions;

        public FinancialFunctionsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflating with this view as the root attaches the layout's children here, which is
            // why FindViewById can be called on this view directly below.
            Inflate(Context, Resource.Layout.view_financial_functions, this);

            _simpleInterestButton = FindViewById<Button>(Resource.Id.simple_interest_button);
            _compoundInterestButton = FindViewById<Button>(Resource.Id.compound_interest_button);
            _futureValueOfInvestmentButton = FindViewById<Button>(Resource.Id.future_value_of_investment_button);
            _presentValueOfInvestmentButton = FindViewById<Button>(Resource.Id.present_value_of_investment_button);
            _investmentTermButton = FindViewById<Button>(Resource.Id.investment_term_button);

            _futureValueOfAnnuityButton = FindViewById<Button>(Resource.Id.future_value_of_annuity_button);
            _annuityPaymentButton = FindViewById<Button>(Resource.Id.annuity_payment_button);
            _annuityTermButton = FindViewById<Button>(Resource.Id.annuity_term_button);

            _loanAmountButton = FindViewById<Button>(Resource.Id.loan_amount_button);
            _loanPaymentButton = FindViewById<Button>(Resource.Id.loan_payment_button);
            _loanTermButton = FindViewById<Button>(Resource.Id.loan_term_button);

            _presentValueOfPerpetuityButton = FindViewById<Button>(Resource.Id.present_value_of_perpetuity_button);
            _perpetuityPaymentButton = FindViewById<Button>(Resource.Id.perpetuity_payment_button);

            _periodsToYearsButton = FindViewById<Button>(Resource.Id.periods_to_years_button);
            _yearsToPeriodsButton = FindViewById<Button>(Resource.Id.years_to_periods_button);
        }

        /// <summary>
        /// Each subscription ignores the click payload and passes an enum member's name as a
        /// string, e.g. a tap on the loan term button executes the command with
        /// Operator.LoanTerm.ToString(). The first eleven buttons send Operator names and the last
        /// four send FunctionId names, so one string parameter carries names from two enums. Every
        /// lambda captures the view model, which stays referenced until the subscriptions are
        /// disposed.
        /// </summary>
        public void BindTo(FunctionsViewModel viewModel)
        {
            _subscriptions = new CompositeDisposable
            {
                _simpleInterestButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.SimpleInterest.ToString())),
                _compoundInterestButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.CompoundInterest.ToString())),

                _futureValueOfInvestmentButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.FutureValueOfInvestment.ToString())),
                _presentValueOfInvestmentButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.PresentValueOfInvestment.ToString())),
                _investmentTermButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.InvestmentTerm.ToString())),

                _futureValueOfAnnuityButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.FutureValueOfAnnuity.ToString())),
                _annuityPaymentButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.AnnuityPayment.ToString())),
                _annuityTermButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.AnnuityTerm.ToString())),

                _loanAmountButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.LoanAmount.ToString())),
                _loanPaymentButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.LoanPayment.ToString())),
                _loanTermButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.LoanTerm.ToString())),

                _presentValueOfPerpetuityButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.PresentValueOfPerpetuity.ToString())),
                _perpetuityPaymentButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.PerpetuityPayment.ToString())),

                _periodsToYearsButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.PeriodsToYears.ToString())),
                _yearsToPeriodsButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.YearsToPeriods.ToString())),
            };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null-conditional covers a view disposed without BindTo ever being called.
                // Subscriptions end first, so no click handler can reach the command while the
                // buttons are being released.
                _subscriptions?.Dispose();

                // The Button wrappers are released only on the disposing path, not when this runs
                // from a finalizer.
                _annuityPaymentButton.Dispose();
                _annuityTermButton.Dispose();
                _compoundInterestButton.Dispose();
                _futureValueOfAnnuityButton.Dispose();
                _futureValueOfInvestmentButton.Dispose();
                _investmentTermButton.Dispose();
                _loanAmountButton.Dispose();
                _loanPaymentButton.Dispose();
                _loanTermButton.Dispose();
                _periodsToYearsButton.Dispose();
                _perpetuityPaymentButton.Dispose();
                _presentValueOfInvestmentButton.Dispose();
                _presentValueOfPerpetuityButton.Dispose();
                _simpleInterestButton.Dispose();
                _yearsToPeriodsButton.Dispose();
            }

            // Base disposal runs on both paths, so the FrameLayout's own cleanup still happens.
            base.Dispose(disposing);
        }
    }
}
