/*
 * Builds the app's starting state from saved preferences and creates the single store that holds
 * it. It wires a transforming dispatcher, epics and subscriptions to that store before anything
 * else can use it. The constructor registers the store and the dispatcher in the container, then
 * hands the container to the epic and subscription configurators, so those registrations must come
 * first. The remaining methods all read or dispatch on that same store, and Dispose ends the
 * subscriptions created here.
 */
using System.Reactive.Disposables;
using Calculator2.Core;
using Calculator2.Core.Financial;
using Calculator2.Core.Scientific;
using Calculator2.Domain;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.Calculator.Financial;
using Calculator2.Domain.Calculator.Scientific;
using Calculator2.Domain.Currencies;
using Calculator2.Domain.CurrencyConverter;
using Calculator2.Domain.Navigation;
using Calculator2.Domain.Preferences;
using Calculator2.Domain.Products;
using Calculator2.Domain.Units;
using Calculator2.Domain.UnitConverter;
using Calculator2.Infrastructure.Preferences;
using Calculator2.Infrastructure.Products;
using Calculator2.Views.Navigation;
using System;
using System.Collections.Immutable;
using System.Linq;
using Flux;
using Page = Calculator2.Domain.Navigation.Page;

namespace Calculator2
{
    /// <summary>
    /// Holds the store for its lifetime; Dispose releases only the combined subscriptions.
    /// </summary>
    public class AppOrchestrator : IDisposable
    {
        private readonly IoCContainer _ioCContainer;
        private readonly Store<State> _store;
        /// <summary>
        /// Combines every subscription made in the constructor so one Dispose ends them all.
        /// </summary>
        private readonly IDisposable _subscriptions;

        public AppOrchestrator(string initialCalculatorId, IoCContainer ioCContainer)
        {
            _ioCContainer = ioCContainer;
            var preferenceStore = ioCContainer.Get<IPreferenceStore>();
            // The id is matched to a calculator ignoring case, and a match is saved as the last
            // used calculator so a later launch without a valid id reopens it. Any other id,
            // including null or empty, falls back to the stored last used calculator.
            if (Enum.TryParse(initialCalculatorId, true, out Calculator2.Domain.Calculator.Calculator calculator))
            {
                preferenceStore.SaveEnum(PreferenceKey.LastUsedCalculator, calculator);
            }
            else
            {
                calculator = preferenceStore.GetEnum<Calculator2.Domain.Calculator.Calculator>(PreferenceKey.LastUsedCalculator);
            }

            var angleMode = preferenceStore.GetEnum<AngleMode>(PreferenceKey.AngleMode);
            var digitGrouping = preferenceStore.GetBool(PreferenceKey.DigitGrouping);
            var numberFormat = preferenceStore.GetEnum<NumberFormat>(PreferenceKey.NumberFormat);
            var numberOfDecimalPlaces = preferenceStore.GetInt(PreferenceKey.NumberOfDecimalPlaces);
            var removeTrailingZeros = preferenceStore.GetBool(PreferenceKey.RemoveTrailingZeros);
            var financialNumberOfDecimalPlaces = preferenceStore.GetInt(PreferenceKey.FinancialNumberOfDecimalPlaces);
            var financialRemoveTrailingZeros = preferenceStore.GetBool(PreferenceKey.FinancialRemoveTrailingZeros);
            var taxPercentage = preferenceStore.GetDecimal(PreferenceKey.TaxRate);
            var markupPercentage = preferenceStore.GetDecimal(PreferenceKey.MarkupRate);
            var discountPercentage = preferenceStore.GetDecimal(PreferenceKey.DiscountRate);
            var interestPercentage = preferenceStore.GetDecimal(PreferenceKey.InterestRate);
            var paymentType = preferenceStore.GetEnum<PaymentType>(PreferenceKey.PaymentType);
            var paymentSchedule = preferenceStore.GetEnum<PaymentSchedule>(PreferenceKey.PaymentSchedule);
            var operatorPrecedence = preferenceStore.GetBool(PreferenceKey.OperatorPrecedence);
            var theme = preferenceStore.GetEnum<Theme>(PreferenceKey.Theme);
            var interactedWithDownloadForMobile = preferenceStore.GetBool(PreferenceKey.InteractedWithDownloadForMobile);
            // The values are passed by position and several share a type, so this argument order
            // must match the Preferences constructor; swapping two bools or two decimals would
            // compile and silently mix up settings.
            var preferences = new Calculator2.Domain.Preferences.Preferences(
                angleMode, digitGrouping, numberFormat, numberOfDecimalPlaces, removeTrailingZeros,
                financialNumberOfDecimalPlaces, financialRemoveTrailingZeros, taxPercentage, markupPercentage, discountPercentage, interestPercentage, paymentType, paymentSchedule,
                operatorPrecedence, theme, interactedWithDownloadForMobile);

            // Each calculator gets its own dependency set, all derived from the same preferences.
            var basicDependencies = preferences.ToBasicDependencies();
            var financialDependencies = preferences.ToFinancialDependencies();
            var programmerDependencies = preferences.ToProgrammerDependencies();
            var scientificDependencies = preferences.ToScientificDependencies();
            var currencyDependencies = preferences.ToCurrencyDependencies();
            var unitsDependencies = preferences.ToUnitsDependencies();
            // Six calculator slots start with Success status: basic, financial and currency on
            // decimal, programmer on long, scientific and units on double. The navigation stack
            // starts with only the chosen calculator's page, which NavigateToInitialCalculator
            // later peeks.
            var state = new State(
                new CalculatorState<decimal>(Calculator<decimal>.ACalculator(0, 0).Invoke(basicDependencies), CalculationActionStatus.Success),
                new CalculatorState<decimal>(Calculator<decimal>.ACalculator(0, 0).Invoke(financialDependencies), CalculationActionStatus.Success),
                new CalculatorState<long>(Calculator<long>.ACalculator(0, 0).Invoke(programmerDependencies), CalculationActionStatus.Success),
                new CalculatorState<double>(Calculator<double>.ACalculator(0, 0).Invoke(scientificDependencies), CalculationActionStatus.Success),
                new CalculatorState<decimal>(Calculator<decimal>.ACalculator(1, 0).Invoke(currencyDependencies), CalculationActionStatus.Success),
                new CalculatorState<double>(Calculator<double>.ACalculator(1, 0).Invoke(unitsDependencies), CalculationActionStatus.Success),
                new Domain.CalculatorPage.CalculatorPageState(),
                new Domain.MainPage.MainPageModel(),
                Domain.ExchangeRates.ExchangeRates.Empty,
                new CurrencyConverterModel(
                    preferenceStore.GetEnum<CurrencyCode>(PreferenceKey.ConvertFromCurrency),
                    preferenceStore.GetEnum<CurrencyCode>(PreferenceKey.ConvertToCurrency)),
                ImmutableList<CurrencyConversion>.Empty,
                ImmutableList<UnitConversion>.Empty,
                new FinancialRateInfo(),
                ImmutableList<Domain.History.HistoricCalculation>.Empty,
                ImmutableList<Domain.Memory.MemoryItem>.Empty,
                ImmutableStack.Create(calculator.ToPage()),
                preferences,
                ProductsModel.CreateProductsModel(ioCContainer.Get<IProductLicenceCache>()),
                ScientificDisplayMode.Automatic,
                new UnitConverterModel(
                    preferenceStore.GetEnum<UnitIdentifier>(PreferenceKey.ConvertFromUnit),
                    preferenceStore.GetEnum<UnitIdentifier>(PreferenceKey.ConvertToUnit)));
            // Domain.Reducers.Reduce is the function the store uses to turn each dispatched action
            // into the next state.
            _store = new Store<State>(state, Domain.Reducers.Reduce);
            // The store and dispatcher are registered before the epics and subscriptions are
            // built, because those receive the container. The dispatcher reads the store's state
            // on every dispatch.
            ioCContainer.Register<IStore<State>>(_store);
            ioCContainer.Register<IDispatcher>(new TransformingDispatcher(_store, ioCContainer));
            _store.WithEpic(EpicsConfigurator.Create(ioCContainer), EpicsConfigurator.CreateChangeEpic(ioCContainer));
            var productLicenceService = ioCContainer.Get<IProductLicenceService>();
            var productDataService = ioCContainer.Get<IProductDataService>();
            // The general subscriptions, licence subscriptions and product data updates are
            // combined into the one disposable that Dispose releases.
            _subscriptions = new CompositeDisposable(SubscriptionsConfigurator.Create(_store.ObserveActions(), _store.ObserveAllState(), ioCContainer),
                productLicenceService.SubscribeAll(_store),
                productDataService.UpdateProductDataOnDataReceived(_store));
        }

        /// <summary>
        /// handled tells the caller whether a back step was dispatched; when the state disallows
        /// going back, nothing is dispatched and the request is left to the caller.
        /// </summary>
        public void BackRequested(out bool handled)
        {
            var state = _store.GetState();
            if (state.IsBackEnabled)
            {
                // The back action comes from the state itself, so the state decides what going
                // back means at this point.
                _store.Dispatch(state.BackAction);
                handled = true;
            }
            else
            {
                handled = false;
            }
        }

        public void NavigateToPage(string pageId)
        {
            // Unlike the calculator id, the page id is matched case-sensitively; an unknown id is
            // ignored and nothing is dispatched.
            if (Enum.TryParse(pageId, out Page page))
            {
                _store.Dispatch(new NavigateToPageAction(page));
            }
        }
        
        public void NavigateToInitialCalculator()
        {
            // Peek reads the top of the navigation stack without removing it; right after
            // construction that is the page of the calculator chosen in the constructor.
            _ioCContainer.Get<INavigator>().NavigateTo(_store.GetState().NavigationModel.Peek());
        }

        public void LoadData()
        {
            _store.Dispatch(new AppLoadedAction());
        }

        public void Dispose()
        {
            // Only the subscriptions are disposed; the store and the container registrations stay
            // in place.
            _subscriptions.Dispose();
        }
    }

    /// <summary>
    /// Dispatcher that passes each action through a fixed chain of domain transformers and then
    /// dispatches the result to the store.
    /// </summary>
    internal class TransformingDispatcher : IDispatcher
    {
        private readonly Store<State> _store;
        private readonly TransformAction _transformAction;

        public TransformingDispatcher(Store<State> store, IIoCContainer container)
        {
            _store = store;
            var resourceLoader = container.Get<Views.Resources.IResourceLoader>();
            var transformFunctions = new TransformAction[]
            {
                Domain.Products.ActionTransformers.Transform(resourceLoader, this),
                Domain.Calculator.ActionTransformers.Transform,
                Domain.Calculator.Financial.ActionTransformers.Transform,
                Domain.CurrencyConverter.ActionTransformers.Transform,
                Domain.FavouriteCurrencyConversions.ActionTransformers.Transform,
                Domain.FavouriteUnitConversions.ActionTransformers.Transform,
                Domain.UnitConverter.ActionTransformers.Transform
            };
            // Aggregate runs the transformers in array order, each receiving the previous one's
            // output and the same state snapshot. For example, whatever the calculator transformer
            // returns is the action the financial transformer sees.
            _transformAction = (action, state) => transformFunctions.Aggregate(action, (acc, f) => f(acc, state));
        }

        public void Dispatch(IReduxAction action)
        {
            // State is read once per dispatch, before any transformer runs.
            var transformedAction = _transformAction(action, _store.GetState());
            _store.Dispatch(transformedAction);
        }
    }
}
