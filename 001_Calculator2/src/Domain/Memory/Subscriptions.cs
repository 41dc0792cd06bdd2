/*
 * Saves memory each time the list changes, but only once a LoadMemoryAction has been seen, so
 * changes before loading are never written over stored memory. DistinctUntilChanged skips saves
 * when an action returns the same list, and SelectMany lets saves run without waiting on earlier
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Calculator2.Domain.Calculator;
using Calculator2.Infrastructure;
using Flux;
using JetBrains.Annotations;

namespace Calculator2.Domain.Memory
{
    internal static class Subscriptions
    {
        [NotNull]
        public static Func<IObservable<IReduxAction>, IObservable<State>, IDisposable> SaveMemory(
            [NotNull] IDataStore<IEnumerable<MemoryItem>> dataStore) => (actionsObservable, stateObservable) =>
            stateObservable
                .Select(state => state.Memory)
                .DistinctUntilChanged()
                .SkipUntil(actionsObservable.OfType<LoadMemoryAction>())
                .SelectMany(memory => dataStore.SaveAsync(memory).ToObservable())
                .Subscribe();
    }
}
