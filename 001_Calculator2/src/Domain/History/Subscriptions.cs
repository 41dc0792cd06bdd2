/*
 * Saves the calculation history through the data store whenever it changes, starting only after
 * the history has been loaded.
 */
using System;
using System.Collections.Immutable;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Calculator2.Infrastructure;
using Flux;

namespace Calculator2.Domain.History
{
    static class Subscriptions
    {
        /// <summary>
        /// History is saved as it is, with no mapping step. DistinctUntilChanged skips states whose
        /// History reference is unchanged, and SkipUntil drops every state before the first
        /// LoadHistoryAction.
        /// </summary>
        public static Func<IObservable<IReduxAction>, IObservable<State>, IDisposable> SaveHistory(IDataStore<System.Collections.Generic.IEnumerable<HistoricCalculation>> dataStore) =>
            (actionsObservable, stateObservable) => stateObservable
                .Select(state => state.History)
                .DistinctUntilChanged()
                .SkipUntil(actionsObservable.OfType<LoadHistoryAction>())
                .SelectMany(history => dataStore.SaveAsync(history).ToObservable())
                .Subscribe();
    }
}
