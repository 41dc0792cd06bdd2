/*
 * Builds the app's two combined epics from services resolved out of the IoC container. Create
 * merges the epics that work on the action stream alone, while CreateChangeEpic merges those that
 * also read state. Each method resolves its own dependencies, so the resource loader is fetched in
 * both.
 */
using System.Collections.Generic;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.CurrencyConverter;
using Calculator2.Domain.DownloadForMobile;
using Calculator2.Domain.Error;
using Calculator2.Domain.ExchangeRates;
using Calculator2.Domain.FavouriteCurrencyConversions;
using Calculator2.Domain.FavouriteUnitConversions;
using Calculator2.Domain.History;
using Calculator2.Domain.Memory;
using Calculator2.Domain.Navigation;
using Calculator2.Domain.Products;
using Calculator2.Domain.UnitConverter;
using Calculator2.Infrastructure;
using Calculator2.Infrastructure.Clipboard;
using Calculator2.Infrastructure.ExchangeRates;
using Calculator2.Infrastructure.Products;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Views.Resources;
using Flux;

namespace Calculator2.Domain
{
    internal static class EpicsConfigurator
    {
        /// <summary>
        /// Resolves each dependency once up front and hands the same instance to every epic that
        /// needs it. For example, the one resourceLoader feeds both the progress indicator epic and
        /// the rate-and-review epic.
        /// </summary>
        public static Epic Create(IIoCContainer container)
        {
            var clipboard = container.Get<IClipboard>();
            var favouriteCurrencyConversionsDataStore = container.Get<IDataStore<IEnumerable<SerializeableFavouriteCurrencyConversion>>>();
            var favouriteUnitConversionsDataStore = container.Get<IDataStore<IEnumerable<SerializeableFavouriteUnitConversion>>>();
            var historyDataStore = container.Get<IDataStore<IEnumerable<HistoricCalculation>>>();
            var memoryDataStore = container.Get<IDataStore<IEnumerable<MemoryItem>>>();
            // Unlike the other stores, this one holds a single TimestampedExchangeRates rather
            // than a sequence. It feeds LoadExchangeRates, while the remote resource on the next
            // line feeds UpdateRates.
            var exchangeRatesDataStore = container.Get<IDataStore<TimestampedExchangeRates>>();
            var exchangeRatesResource = container.Get<IExchangeRatesResource>();
            var resourceLoader = container.Get<IResourceLoader>();

            // Combine merges these into one Epic. The four DataEpics entries all react to
            // AppLoadedAction, so a single app-loaded action starts four independent loads, each
            // emitting its own load action when its task completes.
            return ReduxObservable.Combine(
                Clipboard.Epics.PasteFromClipboardEpic(clipboard),
                DataEpics.LoadFavouriteCurrencyConversionsOnAppLoadedEpic(favouriteCurrencyConversionsDataStore),
                DataEpics.LoadFavouriteUnitConversionsOnAppLoadedEpic(favouriteUnitConversionsDataStore),
                DataEpics.LoadHistoryOnAppLoadedEpic(historyDataStore),
                DataEpics.LoadMemoryOnAppLoadedEpic(memoryDataStore),
                DownloadForMobile.Epics.UpdateInteractedWithDownloadForMobileEpic(),
                ExchangeRates.Epics.ShowProgressIndicatorOnPendingStatus(resourceLoader),
                ExchangeRates.Epics.HideProgressIndicatorOnRejectedStatus(),
                ExchangeRates.Epics.ShowErrorMessageOnRejectedStatus(),
                ExchangeRates.Epics.LoadExchangeRates(exchangeRatesDataStore),
                ExchangeRates.Epics.UpdateRates(exchangeRatesResource),
                Navigation.Epics.NavigateOnMainMenuItemSelected(),
                Navigation.Epics.OpenUserGuide(),
                Navigation.Epics.RateAndReview(resourceLoader));
        }

        /// <summary>
        /// Holds the epics that need the state stream as well as the actions. Purchase loading
        /// lives here rather than in Create because it checks the current products model before
        /// querying licences.
        /// </summary>
        public static ChangeEpic<State> CreateChangeEpic(IIoCContainer container)
        {
            var productLicenceService = container.Get<IProductLicenceService>();
            var resourceLoader = container.Get<IResourceLoader>();
            // The dispatcher is given to the upgrade-message and keyboard epics so they can dispatch
            // actions themselves instead of only returning them.
            var dispatcher = container.Get<IDispatcher>();

            // CombineChangeEpics merges these into one ChangeEpic, so each epic receives the same
            // action and state streams.
            return ReduxObservable.CombineChangeEpics(
                DataEpics.LoadPurchasesOnAppLoadedEpic(productLicenceService),
                ExchangeRates.Epics.ShowLastUpdatedMessageOnSwitchingToTheCurrencyConverter(resourceLoader),
                ExchangeRates.Epics.ShowCompletedMessageOnFulfilledStatus(resourceLoader),
                Products.Epics.ShowUpgradeMessageOnNavigationEpic(dispatcher, resourceLoader),
                KeyboardEpics.KeyEnteredEpic(dispatcher),
                Error.Epics.ShowCalculationErrorMessage());
        }
    }
}
