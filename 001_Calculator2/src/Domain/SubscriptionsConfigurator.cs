/*
 * Wires the app's side-effect subscriptions to the action and state streams and returns one
 * disposable that stops them all. It resolves each service from the container once, so services
 * such as resourceLoader, uriLauncher and progressIndicatorView are shared by several
 * subscriptions. Three arrays hold subscription factories grouped by what they need: the action
 * stream, the state stream, or both. Each factory is then invoked with the matching observable,
 * and the results are collected into a CompositeDisposable, so the caller holds one handle for the
 * whole set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calculator2.Domain.About;
using Calculator2.Domain.Analytics;
using Calculator2.Domain.Clipboard;
using Calculator2.Domain.ExchangeRates;
using Calculator2.Domain.FavouriteCurrencyConversions;
using Calculator2.Domain.FavouriteUnitConversions;
using Calculator2.Domain.History;
using Calculator2.Domain.LiveTiles;
using Calculator2.Domain.Memory;
using Calculator2.Domain.Messaging;
using Calculator2.Domain.Navigation;
using Calculator2.Domain.Preferences;
using Calculator2.Domain.ProgressIndicator;
using Flux;
using Calculator2.Infrastructure.Analytics;
using Calculator2.Infrastructure;
using Calculator2.Infrastructure.Clipboard;
using Calculator2.Infrastructure.Preferences;
using Calculator2.Infrastructure.Products;
using Calculator2.Views.Navigation;
using System.Reactive.Disposables;
using Calculator2.Views.LiveTiles;
using Calculator2.Views.Messaging;
using Calculator2.Views.ProgressIndicator;
using Calculator2.Views.Resources;
using Calculator2.Domain.Products;

namespace Calculator2.Domain
{
    internal static class SubscriptionsConfigurator
    {
        /// <summary>
        /// The caller keeps the returned disposable; disposing it ends every subscription created
        /// here.
        /// </summary>
        public static IDisposable Create(IObservable<IReduxAction> actionsObservable, IObservable<State> stateObservable, IIoCContainer container)
        {
            var eventTracker = container.Get<IEventTracker>();

            var uriLauncher = container.Get<IUriLauncher>();
            var resourceLoader = container.Get<IResourceLoader>();
            var clipboard = container.Get<IClipboard>();
            var progressIndicatorView = container.Get<IProgressIndicatorView>();
            var messageView = container.Get<IMessageView>();
            var navigator = container.Get<INavigator>();
            var productLicenceCache = container.Get<IProductLicenceCache>();
            var productLicenceService = container.Get<IProductLicenceService>();
            var productDataService = container.Get<IProductDataService>();
            var liveTilesService = container.Get<ILiveTilesService>();
            var calculatorLiveTilesUpdater = container.Get<ICalculatorLiveTilesUpdater>();
            var currencyLiveTileUpdater = container.Get<ICurrencyLiveTileUpdater>();
            var unitsLiveTileUpdater = container.Get<IUnitsLiveTileUpdater>();
            // Each data store is requested by the closed generic type of what it persists, so the
            // history store and the memory store are separate lookups in the container.
            var favouriteCurrencyConversionsDataStore = container.Get<IDataStore<IEnumerable<SerializeableFavouriteCurrencyConversion>>>();
            var favouriteUnitsConversionsDataStore = container.Get<IDataStore<IEnumerable<SerializeableFavouriteUnitConversion>>>();
            var historyDataStore = container.Get<IDataStore<IEnumerable<HistoricCalculation>>>();
            var memoryDataStore = container.Get<IDataStore<IEnumerable<MemoryItem>>>();
            var exchangeRatesDataStore = container.Get<IDataStore<TimestampedExchangeRates>>();
            var preferenceStore = container.Get<IPreferenceStore>();

            // Each entry is a factory that takes the action stream and returns its subscription;
            // the subscription is made only when the factory is invoked further down.
            var actionsSubscriptions = new Func<IObservable<IReduxAction>, IDisposable>[]
            {
                // Add new action subscriptions here in alphabetical order
                // of their namespace.
                Analytics.Subscriptions.TrackEvent(eventTracker),
                About.Subscriptions.OpenUrl(uriLauncher),
                About.Subscriptions.EmailSupport(uriLauncher, resourceLoader),
                Clipboard.Subscriptions.CopyToClipboard(clipboard),
                ExchangeRates.Subscriptions.SaveExchangeRates(exchangeRatesDataStore),
                Messaging.Subscriptions.ShowMessage(messageView, resourceLoader),
                Messaging.Subscriptions.ShowInfoMessage(messageView),
                Navigation.Subscriptions.GoBack(navigator),
                Navigation.Subscriptions.NavigateToPage(navigator),
                Products.Subscriptions.RequestPurchase(productLicenceService),
                Products.Subscriptions.RestorePurchases(productLicenceService),
                Products.Subscriptions.SaveProductStatus(productLicenceCache),
                Products.Subscriptions.SaveProductStatuses(productLicenceCache),
                Products.Subscriptions.LoadProductDataOnAppLoadedEpic(productDataService),
                ProgressIndicator.Subscriptions.FlashMessage(progressIndicatorView),
                ProgressIndicator.Subscriptions.ShowIndeterminate(progressIndicatorView),
                ProgressIndicator.Subscriptions.Hide(progressIndicatorView)
            };

            // These factories receive both streams, actions first and state second, matching how
            // they are invoked below; keep that argument order when adding one.
            var actionsAndStateSubscriptions = new Func<IObservable<IReduxAction>, IObservable<State>, IDisposable>[]
            {
                // Add new actions-and-state subscriptions here in
                // alphabetical order of their namespace.
                FavouriteCurrencyConversions.Subscriptions.SaveFavouriteCurrencyConversions(favouriteCurrencyConversionsDataStore),
                FavouriteUnitConversions.Subscriptions.SaveFavouriteUnitConversions(favouriteUnitsConversionsDataStore),
                History.Subscriptions.SaveHistory(historyDataStore),
                LiveTiles.Subscriptions.PinToStart(liveTilesService),
                Memory.Subscriptions.SaveMemory(memoryDataStore)
            };

            // State-only factories; each is handed the state stream alone and sees no actions.
            var stateSubscriptions = new Func<IObservable<State>, IDisposable>[]
            {
                // Add new state subscriptions here in alphabetical order
                // of their namespace.
                LiveTiles.Subscriptions.UpdateCalculatorLiveTiles(calculatorLiveTilesUpdater),
                LiveTiles.Subscriptions.UpdateCurrencyLiveTile(currencyLiveTileUpdater),
                LiveTiles.Subscriptions.UpdateUnitsLiveTile(unitsLiveTileUpdater, resourceLoader),
                Preferences.Subscriptions.SavePreferences(preferenceStore)
            };

            // The empty List only supplies a sequence to chain Concat onto, and the chain is lazy,
            // so no factory runs until it is enumerated. Subscriptions are made in the order
            // actions, then state, then actions-and-state, which differs from the order in which
            // the arrays are declared.
            var allSubscriptions = new List<IDisposable>()
                .Concat(actionsSubscriptions.Select(func => func(actionsObservable)))
                .Concat(stateSubscriptions.Select(func => func(stateObservable)))
                .Concat(actionsAndStateSubscriptions.Select(func => func(actionsObservable, stateObservable)));

            // CompositeDisposable enumerates the sequence when it is constructed, so every factory
            // is invoked here; disposing the result disposes each subscription in the set.
            return new CompositeDisposable(allSubscriptions);
        }
    }
}
