using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Calculator2.Infrastructure;
using Flux;

namespace Calculator2.Domain.ExchangeRates
{
    internal static class Subscriptions
    {
        /// <summary>
        /// Every fulfilled update is written to the store. SelectMany lets several saves run at the
        /// same time. A failed save is dropped, so later updates are still saved.
        /// </summary>
        public static Func<IObservable<IReduxAction>, IDisposable> SaveExchangeRates(
            IDataStore<TimestampedExchangeRates> exchangeRatesDataStore) =>
            actionsObservable => actionsObservable
                .OfType<UpdateExchangeRatesFulfilledAction>()
                .SelectMany(action => exchangeRatesDataStore.SaveAsync(action.TimestampedExchangeRates).ToObservable().Catch(Observable.Empty<Unit>()))
                .Subscribe();
    }
}
