/*
 * Builds the financial calculator's view model and keeps it in step with the store. Each user
 * callback on the view model, including every rate-panel handler, only dispatches a matching
 * action. The constructor then subscribes view model properties to parts of the state, so store
 * updates flow back to the view model. The subscriptions read child view models of ViewModel, so
 * they are created only after the object initializer and WithBaseProperties have run. Disposing
 * the orchestrator ends all of these subscriptions together.
 */
using System;
using System.Reactive.Disposables;
using Calculator2.Common;
using Calculator2.Core.Financial;
using Calculator2.Domain;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.Calculator.Financial;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Domain.Memory;
using Calculator2.Domain.Preferences;
using Calculator2.Domain.Resources;
using Calculator2.Views.MainPage.Calculators.Financial.Rates;
using Calculator2.Views.MainPage.Calculators.Memory;
using Calculator2.Views.Resources;
using Flux;

namespace Calculator2.Views.MainPage.Calculators.Financial
{
    public class FinancialCalculatorOrchestrator : IPageOrchestrator<FinancialCalculatorViewModel>, IDisposable
    {
        /// <summary>
        /// Memory functions this calculator offers (net present value and internal rate of return),
        /// handed to WithBaseProperties along with the calculator and dispatcher.
        /// </summary>
        private static readonly MemoryFunctionId[] MemoryFunctionIds = { MemoryFunctionId.NetPresentValue, MemoryFunctionId.InternalRateOfReturn };
        private readonly CompositeDisposable _subscriptions;

        internal FinancialCalculatorOrchestrator( IStore<State> store, IDispatcher dispatcher, IResourceLoader resourceLoader )
        {
            // Every rate-panel handler turns a new value straight into an Update action and keeps
            // no local copy. OnRate resolves its command name through GetRateAction at call time,
            // so an unknown name throws from inside the command rather than here.
            ViewModel = new FinancialCalculatorViewModel
            {
                DisplayViewModel = DisplayViewModelFactory.Create( Calculator.Financial, dispatcher ),
                FunctionsViewModel = Functions.FunctionsViewModelFactory.Create( Calculator.Financial, dispatcher ),
                FinancialRatesViewModel = new FinancialRatesViewModel
                {
                    OnTaxRateChange = rate => dispatcher.Dispatch( new UpdateTaxRateAction( rate ) ),
                    OnMarkupRateChange = rate => dispatcher.Dispatch( new UpdateMarkupRateAction( rate ) ),
                    OnDiscountRateChange = rate => dispatcher.Dispatch( new UpdateDiscountRateAction( rate ) ),
                    OnNominalRateChange = rate => dispatcher.Dispatch( new UpdateNominalRateAction( rate ) ),
                    OnAnnualEquivalentRateChange = rate => dispatcher.Dispatch( new UpdateAnnualEquivalentRateAction( rate ) ),
                    OnPaymentTypeChange = paymentType => dispatcher.Dispatch( new UpdatePaymentTypeAction( paymentType ) ),
                    OnPaymentScheduleChange = schedule => dispatcher.Dispatch( new UpdatePaymentScheduleAction( schedule ) ),
                    OnTextBoxFocusChange = focus => dispatcher.Dispatch( new SetTextBoxFocusAction( focus ) )
                },
                OnRate = actionName => dispatcher.Dispatch( GetRateAction(actionName, resourceLoader) )
            }.WithBaseProperties( Calculator.Financial, MemoryFunctionIds, dispatcher, resourceLoader );

            // Every subscription is held in one composite so Dispose can end them together.
            // Display text and rate amount come from derived state methods, while the expression
            // is a plain state property.
            _subscriptions = new CompositeDisposable(
                ViewModel.FinancialRatesViewModel.CreateSubscription( store ),
                ViewModel.StatisticsViewModel.CreateSubscription( store ),
                store
                    .ObserveState( state => state.FinancialCalculatorDisplay() )
                    .SubscribeForUI( displayText => ViewModel.DisplayViewModel.DisplayText = displayText ),
                store
                    .ObserveState( state => state.FinancialCalculatorExpression )
                    .SubscribeForUI( expression => ViewModel.Expression = expression ),
                store
                    .ObserveState( state => state.FinancialCalculatorRateExpression() )
                    .SubscribeForUI( rateAmount => ViewModel.RateAmount = rateAmount ),
                ViewModel.CreateSubscription( store, dispatcher, Calculator.Financial )
            );
        }

        public FinancialCalculatorViewModel ViewModel { get; }

        /// <summary>
        /// Once this runs, later state changes no longer reach ViewModel. The null-conditional only
        /// matters if the constructor failed before assigning _subscriptions.
        /// </summary>
        public void Dispose() => _subscriptions?.Dispose();

        /// <summary>
        /// Maps a rate command's string parameter to its action, and each action carries a label
        /// loaded from resources. For example, "Markup" yields a MarkupAction holding the
        /// ResourceKey.RateMarkup string. Matching is exact and case-sensitive, so any other name,
        /// including null, throws ArgumentOutOfRangeException.
        /// </summary>
        private static IReduxAction GetRateAction( string actionName, IResourceLoader resourceLoader )
        {
            switch( actionName )
            {
                case "AddTax":
                    return new AddTaxAction( resourceLoader.GetString( ResourceKey.RateTax ) );

                case "SubtractTax":
                    return new SubtractTaxAction( resourceLoader.GetString( ResourceKey.RateTax ) );

                case "Markup":
                    return new MarkupAction( resourceLoader.GetString( ResourceKey.RateMarkup ) );

                case "Discount":
                    return new DiscountAction( resourceLoader.GetString( ResourceKey.RateDiscount ) );

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
