/*
 * Turns the app-loaded action into actions that carry loaded data. Each epic listens for
 * AppLoadedAction, runs one asynchronous load from its store or service, and maps the result to a
 * load action. Four of them see only the action stream. The purchase epic is a change epic that
 * also reads the latest state, so it can skip the licence query once premium counts as purchased.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Calculator2.Domain.CurrencyConverter;
using Calculator2.Domain.FavouriteCurrencyConversions;
using Calculator2.Domain.FavouriteUnitConversions;
using Calculator2.Domain.History;
using Calculator2.Domain.Memory;
using Calculator2.Domain.Products;
using Calculator2.Domain.UnitConverter;
using Calculator2.Infrastructure;
using Calculator2.Infrastructure.Products;
using Flux;

namespace Calculator2.Domain
{
    internal static class DataEpics
    {
        /// <summary>
        /// WithLatestFrom pairs each AppLoadedAction with the most recent state and drops the
        /// action if no state has been emitted yet. SelectMany merges the licence query, so a
        /// second AppLoadedAction would start a second query and emit a second
        /// MarkProductsAsPurchasedAction.
        /// </summary>
        public static ChangeEpic<State> LoadPurchasesOnAppLoadedEpic(IProductLicenceService productLicenceService) =>
            new ChangeEpic<State>(
                (actionsObservable, stateObservable) => actionsObservable
                    .OfType<AppLoadedAction>()
                    .WithLatestFrom(stateObservable, (action, state) => new { action, state })
                    .Where(x => !x.state.ProductsModel.HasUserEffectivelyPurchasedProduct(ProductId.Premium))
                    .SelectMany(_ => productLicenceService.GetPurchasedProductIdsAsync().ToObservable())
                    .Select(productIds => new MarkProductsAsPurchasedAction(productIds)));

        /// <summary>
        /// The inner Select is a deferred LINQ query, so ToCurrencyConversion runs whenever the
        /// action's sequence is enumerated, not when the load completes. A faulted load task
        /// reaches the stream as an error through ToObservable.
        /// </summary>
        public static Epic LoadFavouriteCurrencyConversionsOnAppLoadedEpic(
            IDataStore<IEnumerable<SerializeableFavouriteCurrencyConversion>> dataStore) =>
            new Epic(
                actionsObservable => actionsObservable
                    .OfType<AppLoadedAction>()
                    .SelectMany(_ => dataStore.LoadAsync().ToObservable())
                    .Select(conversions => conversions.Select(x => x.ToCurrencyConversion()))
                    .Select(conversions => new LoadFavouriteCurrencyConversionsAction(conversions)));

        /// <summary>
        /// Built the same way as the currency epic, with each stored item converted lazily through
        /// ToUnitConversion.
        /// </summary>
        public static Epic LoadFavouriteUnitConversionsOnAppLoadedEpic(
            IDataStore<IEnumerable<SerializeableFavouriteUnitConversion>> dataStore) =>
            new Epic(
                actionsObservable => actionsObservable
                    .OfType<AppLoadedAction>()
                    .SelectMany(_ => dataStore.LoadAsync().ToObservable())
                    .Select(conversions => conversions.Select(x => x.ToUnitConversion()))
                    .Select(conversions => new LoadFavouriteUnitConversionsAction(conversions)));

        /// <summary>
        /// The loaded history is passed through unchanged, because the stored type is already the
        /// domain type.
        /// </summary>
        public static Epic LoadHistoryOnAppLoadedEpic(IDataStore<IEnumerable<HistoricCalculation>> dataStore) =>
            new Epic(
                actionsObservable => actionsObservable
                                     .OfType<AppLoadedAction>()
                                     .SelectMany(_ => dataStore.LoadAsync().ToObservable())
                                     .Select(history => new LoadHistoryAction(history)));

        /// <summary>
        /// Memory items are stored in their domain type too, so no mapping step sits between the
        /// load and the action.
        /// </summary>
        public static Epic LoadMemoryOnAppLoadedEpic(IDataStore<IEnumerable<MemoryItem>> dataStore) =>
            new Epic(
                actionsObservable => actionsObservable
                                     .OfType<AppLoadedAction>()
                                     .SelectMany(_ => dataStore.LoadAsync().ToObservable())
                                     .Select(memory => new LoadMemoryAction(memory)));

    }
}
