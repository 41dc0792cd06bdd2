/*
 * Connects a FinancialRatesViewModel to the store. Tax, markup and discount rates arrive already
 * formatted. The nominal rate, payment schedule and format options are observed together, because
 * the annual equivalent rate is computed from the first two and both rates are formatted with the
 * third. The returned disposable ends every subscription.
 */
using System;
using System.Reactive.Disposables;
using Calculator2.Common;
using Calculator2.Domain;
using Calculator2.Views.MainPage.Calculators.Financial.Rates;

namespace Calculator2.Views.MainPage.Calculators.Financial.Rates
{
    internal static class FinancialRatesViewModelExtensions
    {
        public static IDisposable CreateSubscription(this FinancialRatesViewModel viewModel,
            Flux.IStore<State> store)
        {
            return new CompositeDisposable
            {
                store.ObserveState(state => state.Preferences.FormattedTaxRate())
                    .SubscribeForUI(value => viewModel.TaxRate = value),
                store.ObserveState(state => state.Preferences.FormattedMarkupRate())
                    .SubscribeForUI(value => viewModel.MarkupRate = value),
                store.ObserveState(state => state.Preferences.FormattedDiscountRate())
                    .SubscribeForUI(value => viewModel.DiscountRate = value),
                store.ObserveState(state => (NominalRate: state.Preferences.InterestRate, state.Preferences.PaymentSchedule,
                        FinancialNumberFormatOptions: state.Preferences.FinancialNumberFormatOptions()))
                    .SubscribeForUI(state =>
                    {
                        // The schedule is set in the same handler as both rates, so all three
                        // fields reflect one state.
                        viewModel.PaymentSchedule = state.PaymentSchedule;
                        viewModel.NominalRate = Core.Decimal.DecimalFormatter
                            .Format(state.FinancialNumberFormatOptions).Invoke(state.NominalRate);
                        // The annual rate is derived here from the nominal rate for the current
                        // schedule, not read from the state, and it is recomputed each time this
                        // handler runs.
                        var annual = Core.Financial.FinancialFunction.ToAnnualEquivalentRate(state.PaymentSchedule)
                            .Invoke(state.NominalRate);
                        viewModel.AnnualEquivalentRate = Core.Decimal.DecimalFormatter
                            .Format(state.FinancialNumberFormatOptions).Invoke(annual);
                    }),
                store.ObserveState(state => state.Preferences.PaymentType)
                    .SubscribeForUI(value => viewModel.IsPaymentInAdvance = value == Core.Financial.PaymentType.Advance)
            };
        }
    }
}
