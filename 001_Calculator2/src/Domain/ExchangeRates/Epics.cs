/*
 * Uses Rx to turn incoming actions into follow-up actions for exchange rates. An app-loaded action
 * starts a read of the stored rates, and an update request starts a fetch from the rates resource;
 * the result of each fetch becomes a fulfilled or a rejected action. The progress indicator is
 * shown while an update runs. It flashes a how-long-ago message after a successful update or when
 * the currency page is reached. On failure it is hidden and an error message is shown.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Calculator2.Domain.Messaging;
using Calculator2.Domain.Navigation;
using Calculator2.Domain.ProgressIndicator;
using Calculator2.Domain.Resources;
using Calculator2.Infrastructure;
using Calculator2.Infrastructure.ExchangeRates;
using Calculator2.Views.Resources;
using Flux;

namespace Calculator2.Domain.ExchangeRates
{
    static class Epics
    {
        /// <summary>
        /// Each AppLoadedAction starts one load, and the stored rates are wrapped in a
        /// LoadExchangeRatesAction. No Catch is applied here, so an error from LoadAsync propagates
        /// out of this stream.
        /// </summary>
        public static Epic LoadExchangeRates(IDataStore<TimestampedExchangeRates> dataStore) => new Epic(
            actionsObservable => actionsObservable
                .OfType<AppLoadedAction>()
                .SelectMany(_ => dataStore.LoadAsync().ToObservable())
                .Select(timestampedExchangeRates => new LoadExchangeRatesAction(timestampedExchangeRates)));

        /// <summary>
        /// Catch is attached inside SelectMany, to each fetch's own stream. A failed fetch
        /// therefore becomes a single UpdateExchangeRatesRejectedAction, and the outer stream goes
        /// on handling later update requests.
        /// </summary>
        public static Epic UpdateRates(IExchangeRatesResource exchangeRatesResource) => new Epic(
            actionsObservable => actionsObservable
                .OfType<UpdateExchangeRatesAction>()
                .SelectMany(_ => exchangeRatesResource.GetAsync().ToObservable()
                    .Select(timestampedExchangeRates => new UpdateExchangeRatesFulfilledAction(timestampedExchangeRates))
                    .Catch(Observable.Return<IReduxAction>(new UpdateExchangeRatesRejectedAction()))));

        /// <summary>
        /// Reacts to the same UpdateExchangeRatesAction as UpdateRates, so the indicator shows a
        /// localized updating message while the fetch is running.
        /// </summary>
        public static Epic ShowProgressIndicatorOnPendingStatus(IResourceLoader resourceLoader) => new Epic(
            actionsObservable => actionsObservable
                .OfType<UpdateExchangeRatesAction>()
                .Select(action => resourceLoader.GetString(ResourceKey.ProgressIndicatorUpdatingRates))
                .Select(message => new ShowProgressIndicatorAction(message)));

        /// <summary>
        /// Pairs every action with the latest state, and WithLatestFrom drops actions that arrive
        /// before any state exists. Only a navigation action or a rates load that happens while the
        /// currency page is current produces a flash of the rates' age.
        /// </summary>
        public static ChangeEpic<State> ShowLastUpdatedMessageOnSwitchingToTheCurrencyConverter(IResourceLoader resourceLoader) => new ChangeEpic<State>(
            (actionsObservable, stateObservable) => actionsObservable
                .WithLatestFrom(stateObservable, (action, state) => new { action, state })
                .Where(x => x.state.CurrentPage() == Page.Currency && (x.action is NavigateToPageAction || x.action is LoadExchangeRatesAction))
                .Select(x => x.state.ExchangeRates.LastUpdated)
                .Select(lastUpdated => GetLastUpdatedMessage(lastUpdated, resourceLoader))
                .Select(message => new FlashProgressIndicatorAction(message)));

        /// <summary>
        /// The timestamp is taken from the latest state, not from the fulfilled action's payload.
        /// </summary>
        public static ChangeEpic<State> ShowCompletedMessageOnFulfilledStatus(IResourceLoader resourceLoader) => new ChangeEpic<State>(
            (actionsObservable, stateObservable) => actionsObservable
                .OfType<UpdateExchangeRatesFulfilledAction>()
                .WithLatestFrom(stateObservable, (action, state) => state.ExchangeRates.LastUpdated)
                .Select(lastUpdated => GetLastUpdatedMessage(lastUpdated, resourceLoader))
                .Select(message => new FlashProgressIndicatorAction(message)));

        /// <summary>
        /// This and ShowErrorMessageOnRejectedStatus both react to the same rejected action, so one
        /// failure both hides the indicator and raises an error message.
        /// </summary>
        public static Epic HideProgressIndicatorOnRejectedStatus() => new Epic(
            actionsObservable => actionsObservable
                .OfType<UpdateExchangeRatesRejectedAction>()
                .Select(_ => new HideProgressIndicatorAction()));

        /// <summary>
        /// Title and body are passed as resource keys, not as text.
        /// </summary>
        public static Epic ShowErrorMessageOnRejectedStatus() => new Epic(
            actionsObservable => actionsObservable
                .OfType<UpdateExchangeRatesRejectedAction>()
                .Select(_ => new ShowMessageAction(ResourceKey.ErrorMessageTitleUpdateFailed, ResourceKey.ErrorMessageUpdateFailed)));

        /// <summary>
        /// Treats lastUpdated as UTC. Rates stamped 10:00 UTC and read at 10:05 UTC give a
        /// five-minute span, which the formatter turns into localized text.
        /// </summary>
        static string GetLastUpdatedMessage(DateTime lastUpdated, IResourceLoader resourceLoader)
        {
            var timeSpan = DateTime.UtcNow.Subtract(lastUpdated);
            var formatter = new LastUpdatedTimeSpanFormatter(resourceLoader);
            return formatter.Format(timeSpan);
        }
    }
}
