/*
 * Builds the currency calculator's view model and keeps it in step with the Flux store. User
 * actions go one way: picking a currency or a favourite dispatches actions. State comes back the
 * other way through store subscriptions that write into the view model on the UI thread. The view
 * model is created first because every subscription handler writes into it. All subscriptions are
 * collected in one CompositeDisposable, so Dispose ends them together.
 */
using System.Linq;
using System.Reactive.Disposables;
using Calculator2.Domain;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Domain.CurrencyConverter;
using Calculator2.Domain.ExchangeRates;
using Calculator2.Views.MainPage.Calculators.Currency.Favourites;
using Calculator2.Views.MainPage.Calculators.Currency.GroupedCurrencies;
using Calculator2.Views.Resources;

namespace Calculator2.Views.MainPage.Calculators.Currency
{
    public class CurrencyCalculatorOrchestrator : IPageOrchestrator<CurrencyCalculatorViewModel>, System.IDisposable
    {
        /// <summary>
        /// Holds every store subscription made in the constructor, so that Dispose can end them as
        /// one.
        /// </summary>
        private readonly CompositeDisposable _subscriptions;

        internal CurrencyCalculatorOrchestrator(
            Flux.IStore<State> store,
            Flux.IDispatcher dispatcher,
            IResourceLoader resourceLoader)
        {
            // Runs when a currency is picked from the grouped list. It first stores the code as
            // the from or to currency, then dispatches Content.Default to leave the list, so the
            // selection is in the state before the view changes.
            void SelectCurrency(Domain.Currencies.CurrencyCode currencyCode)
            {
                dispatcher.Dispatch(new SetConvertFromOrToCurrencyAction(currencyCode));
                dispatcher.Dispatch(new UpdateVisibleContentAction(Content.Default));
            }

            // Runs when a saved favourite is chosen; the whole conversion goes to the store in one
            // action.
            void UpdateConverter(CurrencyConversion currencyConversion)
            {
                dispatcher.Dispatch(new SetCurrencyConversionAction(currencyConversion));
            }

            // The child view models get their callbacks here through object initializers. This
            // calculator passes an empty set of memory functions to the base properties.
            ViewModel = new CurrencyCalculatorViewModel
            {
                DisplayViewModel =
                    DisplayViewModelFactory.Create(Domain.Calculator.Calculator.Currency, dispatcher),
                GroupedCurrenciesViewModel =
                    new GroupedCurrenciesViewModel(CurrencyViewModelsFactory.Create(Domain.Currencies.Currencies.All,
                        resourceLoader))
                    {
                        OnCurrencySelect = SelectCurrency
                    },
                FavouriteCurrencyConversionsViewModel = new FavouriteCurrencyConversionsViewModel
                {
                    OnSelect = UpdateConverter
                }
            }
                .WithBaseConverterProperties(Domain.Calculator.Calculator.Currency, dispatcher)
                .WithBaseProperties(Domain.Calculator.Calculator.Currency,
                    Enumerable.Empty<Domain.Memory.MemoryFunctionId>(), dispatcher, resourceLoader);

            // Each entry observes one projection of the state and pushes it into the view model
            // through SubscribeForUI. The conversion subscription gathers the rates, both codes,
            // the calculator value, the target currency's number format and the financial format
            // options into one tuple, so one handler call has all of them. LastUpdated is part of
            // that tuple, but the handler never reads it. The shown decimal separator comes from
            // the from-currency's format. Highlights are recomputed from the content mode together
            // with the from/to selection flag.
            _subscriptions = new CompositeDisposable
            {
                ViewModel.GroupedCurrenciesViewModel.CreateSubscription(store),
                ViewModel.FavouriteCurrencyConversionsViewModel.CreateSubscription(store, dispatcher),
                
                store.ObserveState(state => state.CurrencyCalculatorDisplay())
                    .SubscribeForUI(display => ViewModel.DisplayViewModel.DisplayText = display),
                store.ObserveState(state => state.CurrencyCalculatorExpression)
                    .SubscribeForUI(expression => ViewModel.Expression = expression),

                store
                    .ObserveState(state => (
                        state.ExchangeRates,
                        state.ExchangeRates.LastUpdated,
                        state.CurrencyConverterModel.ConvertFromCode,
                        state.CurrencyConverterModel.ConvertToCode,
                        Value: state.CurrencyCalculatorValue,
                        state.CurrencyConverterModel.ConvertToCurrency.NumberFormatInfo,
                        NumberFormatOptions: state.Preferences.FinancialNumberFormatOptions())
                    )
                    .SubscribeForUI(state =>
                        ViewModel.UpdateConversion(
                            state.ExchangeRates.Convert,
                            state.ConvertFromCode,
                            state.ConvertToCode,
                            state.Value,
                            state.NumberFormatOptions,
                            state.NumberFormatInfo,
                            resourceLoader)
                ),
                store
                    .ObserveState(state => state.CurrencyConverterModel.ConvertFromCode)
                    .SubscribeForUI(code =>
                        ViewModel.UpdateConvertFromCurrency(code, resourceLoader)),
                store
                    .ObserveState(state => state.CurrencyConverterModel.ConvertToCode)
                    .SubscribeForUI(code =>
                        ViewModel.UpdateConvertToCurrency(code, resourceLoader)),
                
                store.ObserveState(state => state.CurrencyConverterModel.ConvertFromCurrency.NumberFormatInfo.CurrencyDecimalSeparator)
                    .SubscribeForUI(decimalSeparator =>
                        ViewModel.CurrencyDecimalSeparator = decimalSeparator),

                store.ObserveState(state => (CurrentContent: state.ContentMode(Domain.Calculator.Calculator.Currency), state.CalculatorPageState.CurrencyCalculator.IsConvertFromSelected))
                    .SubscribeForUI(state => ViewModel.UpdateHighlights(state.CurrentContent, state.IsConvertFromSelected)),
                
                ViewModel.CreateSubscription(store, dispatcher, Domain.Calculator.Calculator.Currency)
            };
        }

        public CurrencyCalculatorViewModel ViewModel { get; }
        
        /// <summary>
        /// Disposing the composite ends every store subscription created in the constructor.
        /// </summary>
        public void Dispose()
        {
            _subscriptions?.Dispose();
        }
    }
}
