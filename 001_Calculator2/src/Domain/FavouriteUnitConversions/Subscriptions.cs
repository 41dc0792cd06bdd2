/*
 * Saves the favourite unit list through the data store each time it changes. The domain
 * conversions are mapped to their serializable form before saving. Saving only begins after the
 * stored list has been loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Calculator2.Infrastructure;
using Flux;

namespace Calculator2.Domain.FavouriteUnitConversions
{
    static class Subscriptions
    {
        /// <summary>
        /// DistinctUntilChanged compares list references, which change only when the reducer
        /// produces a new list. SkipUntil ignores every state before the first
        /// LoadFavouriteUnitConversionsAction, so the list held before loading is never saved.
        /// Disposing the returned value ends the subscription.
        /// </summary>
        public static Func<IObservable<IReduxAction>, IObservable<State>, IDisposable> SaveFavouriteUnitConversions(IDataStore<IEnumerable<SerializeableFavouriteUnitConversion>> dataStore) =>
            (actionsObservable, stateObservable) => stateObservable
                .Select(state => state.FavouriteUnitConversionsModel)
                .DistinctUntilChanged()
                .SkipUntil(actionsObservable.OfType<LoadFavouriteUnitConversionsAction>())
                .Select(conversions => conversions.Select(ToSerializeableFavouriteUnitConversion))
                .SelectMany(conversions => dataStore.SaveAsync(conversions).ToObservable())
                .Subscribe();

        static SerializeableFavouriteUnitConversion ToSerializeableFavouriteUnitConversion(UnitConverter.UnitConversion conversion) =>
            new SerializeableFavouriteUnitConversion(conversion.ConvertFromUnitId, conversion.ConvertToUnitId, conversion.ConvertFromValue);
    }
}
