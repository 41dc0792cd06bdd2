/*
 * Saves the favourite currency list through the data store each time the list changes. The domain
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

namespace Calculator2.Domain.FavouriteCurrencyConversions
{
    static class Subscriptions
    {
        /// <summary>
        /// DistinctUntilChanged compares list references, and the reducer returns a new immutable
        /// list only on an edit. SkipUntil ignores every state before the first
        /// LoadFavouriteCurrencyConversionsAction, so the list held before loading is never saved.
        /// Disposing the returned value ends the subscription.
        /// </summary>
        public static Func<IObservable<IReduxAction>, IObservable<State>, IDisposable> SaveFavouriteCurrencyConversions(IDataStore<IEnumerable<SerializeableFavouriteCurrencyConversion>> dataStore) =>
            (actionsObservable, stateObservable) => stateObservable
                .Select(state => state.FavouriteCurrencyConversionsModel)
                .DistinctUntilChanged()
                .SkipUntil(actionsObservable.OfType<LoadFavouriteCurrencyConversionsAction>())
                .Select(conversions => conversions.Select(ToSerializeableFavouriteCurrencyConversion))
                .SelectMany(conversions => dataStore.SaveAsync(conversions).ToObservable())
                .Subscribe();

        static SerializeableFavouriteCurrencyConversion ToSerializeableFavouriteCurrencyConversion(CurrencyConverter.CurrencyConversion conversion) =>
            new SerializeableFavouriteCurrencyConversion(conversion.ConvertFromCode, conversion.ConvertToCode, conversion.ConvertFromValue);
    }
}
