/*
 * Builds subscription factories that connect the store's action and state streams to live-tile
 * services. Each factory takes its service and returns a function that, given the observables,
 * wires up a pipeline and returns the IDisposable that ends it. Pinning reacts to an action and
 * reads the latest state. The three tile updaters react to state alone, and DistinctUntilChanged
 * makes them redraw only when their inputs change.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Calculator2.Domain.CurrencyConverter;
using Calculator2.Domain.ExchangeRates;
using Calculator2.Domain.UnitConverter;
using Calculator2.Infrastructure;
using Calculator2.Views.LiveTiles;
using Calculator2.Views.Resources;
using Flux;
using JetBrains.Annotations;

namespace Calculator2.Domain.LiveTiles
{
    internal static class Subscriptions
    {
        /// <summary>
        /// WithLatestFrom emits only once state has produced a value, so a pin action that arrives
        /// before any state is dropped. SelectMany turns each pin task into an observable and
        /// merges them, so pins run as they come without waiting for earlier ones.
        /// </summary>
        [NotNull]
        public static Func<IObservable<IReduxAction>, IObservable<State>, IDisposable> PinToStart(
            [NotNull] ILiveTilesService liveTilesService) => (actionsObservable, stateObservable) =>
            actionsObservable.OfType<PinToStartAction>()
                .WithLatestFrom(stateObservable, (action, state) => state.CurrentCalculator())
                .SelectMany(calculator => liveTilesService.PinToStartAsync(calculator).ToObservable()).Subscribe();

        /// <summary>
        /// DistinctUntilChanged uses the history list's default equality, so a new list triggers a
        /// tile update and the same list does not. Entries are appended at the end by the history
        /// reducer, so Reverse puts the newest expression first.
        /// </summary>
        [NotNull]
        public static Func<IObservable<State>, IDisposable> UpdateCalculatorLiveTiles(
            [NotNull] ICalculatorLiveTilesUpdater tilesUpdater) => stateObservable =>
            stateObservable
                .Select(state => state.History)
                .DistinctUntilChanged()
                .Select(history => history.Select(x => x.Expression).Reverse())
                .Subscribe(tilesUpdater.UpdateTiles);

        /// <summary>
        /// Anonymous types compare by their members. So a new favourites list, a new exchange-rate
        /// object or a changed LastUpdated value each rebuilds the currency tile, while any other
        /// state change does not.
        /// </summary>
        [NotNull]
        public static Func<IObservable<State>, IDisposable> UpdateCurrencyLiveTile(
            [NotNull] ICurrencyLiveTileUpdater tilesUpdater) => stateObservable =>
            stateObservable.Select(state =>
                    new
                    {
                        state.FavouriteCurrencyConversionsModel, state.ExchangeRates,
                        state.ExchangeRates.LastUpdated
                    }).DistinctUntilChanged()
                .Select(state => state.FavouriteCurrencyConversionsModel.Select(currencyConversion =>
                {
                    string conversionName = currencyConversion.ConversionName;
                    // Convert is passed as a ConvertCurrency delegate, so each favourite builds
                    // its text from the rates captured in this emission.
                    string conversion = currencyConversion.ConstructConversion(
                        new ConvertCurrency(state.ExchangeRates.Convert));

                    return new ConverterLiveTileViewModel(conversionName, conversion);
                })).Subscribe(tilesUpdater.Update);

        /// <summary>
        /// The unit tile is rebuilt only when the favourite unit list or the scientific number
        /// format options change. The resource loader is used to build each conversion name, and
        /// the format options shape the conversion text.
        /// </summary>
        [NotNull]
        public static Func<IObservable<State>, IDisposable> UpdateUnitsLiveTile(
            [NotNull] IUnitsLiveTileUpdater tilesUpdater, [NotNull] IResourceLoader resourceLoader) =>
            stateObservable => stateObservable.Select(state => new
                {
                    state.FavouriteUnitConversionsModel,
                    NumberFormatOptions = state.Preferences.ScientificNumberFormatOptions()
                }).DistinctUntilChanged()
                .Select(state => state.FavouriteUnitConversionsModel.Select(unitConversion =>
                {
                    var conversionName = unitConversion.ConstructConversionName(resourceLoader);
                    var conversion = unitConversion.Conversion(state.NumberFormatOptions);

                    return new ConverterLiveTileViewModel(conversionName, conversion);
                })).Subscribe(tilesUpdater.Update);
    }
}
