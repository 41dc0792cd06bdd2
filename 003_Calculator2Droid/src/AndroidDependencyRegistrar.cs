/*
 * Fills the Singleton container with the Android implementations of the shared code's service
 * interfaces. The navigator, the licence service and the context come from the caller, and the
 * context must be the MainActivity itself. Every other service is built here. Some instances are
 * registered under more than one interface, so resolving any of those interfaces returns the same
 * object.
 */
using System.Collections.Generic;
using System.Globalization;
using Android.Content;
using Calculator2.Domain.ExchangeRates;
using Calculator2.Domain.FavouriteCurrencyConversions;
using Calculator2.Domain.FavouriteUnitConversions;
using Calculator2.Domain.History;
using Calculator2.Domain.Memory;
using Calculator2.Droid.Infrastructure;
using Calculator2.Droid.Infrastructure.Analytics;
using Calculator2.Droid.Infrastructure.Clipboard;
using Calculator2.Droid.Infrastructure.ExchangeRates;
using Calculator2.Droid.Infrastructure.FileStorage;
using Calculator2.Droid.Infrastructure.LiveTiles;
using Calculator2.Droid.Infrastructure.Preferences;
using Calculator2.Droid.Infrastructure.Products;
using Calculator2.Droid.Views;
using Calculator2.Droid.Views.Messaging;
using Calculator2.Droid.Views.Resources;
using Calculator2.Infrastructure;
using Calculator2.Infrastructure.Analytics;
using Calculator2.Infrastructure.Clipboard;
using Calculator2.Infrastructure.ExchangeRates;
using Calculator2.Infrastructure.Preferences;
using Calculator2.Infrastructure.Products;
using Calculator2.Views.LiveTiles;
using Calculator2.Views.Messaging;
using Calculator2.Views.Navigation;
using Calculator2.Views.ProgressIndicator;
using Calculator2.Views.Resources;

namespace Calculator2.Droid {

/// <summary>
/// Registers every service the shared code resolves, before AppOrchestrator is built. The store
/// and the dispatcher are left to AppOrchestrator, so its transforming dispatcher is the one used.
/// </summary>
internal static class AndroidDependencyRegistrar {

    public static void RegisterAll(Singleton registrar, Context context, INavigator navigator, AndroidProductLicenceService productLicenceService) {
        // The first registration of a type wins, so a recreated activity starts from an empty
        // container rather than keeping the services bound to the old one.
        registrar.Reset();

        var resources = context.Resources;
        // This one file store backs all four JSON data stores below. Each store differs only by
        // file name, so each list is kept in its own file.
        var internalFileStore = new AndroidInternalFileStore();
        var liveTiles = new AndroidLiveTiles();

        registrar.Register<IPreferenceStore>(new AndroidPreferenceStore(context));
        registrar.Register<IProductLicenceCache>(new AndroidProductLicenceCache());
        registrar.Register<IResourceLoader>(new AndroidResourceLoader());
        registrar.Register<IClipboard>(new AndroidClipboard(context));
        // The interface is closed over IEnumerable of each serialisable type, so a consumer must
        // resolve exactly that type to get the matching file-backed store.
        registrar.Register<IDataStore<IEnumerable<SerializeableFavouriteCurrencyConversion>>>(
            new JsonFileDataStore<SerializeableFavouriteCurrencyConversion>(internalFileStore, "FavouriteCurrencyConversions.json"));
        registrar.Register<IDataStore<IEnumerable<SerializeableFavouriteUnitConversion>>>(
            new JsonFileDataStore<SerializeableFavouriteUnitConversion>(internalFileStore, "FavouriteUnitConversions.json"));
        registrar.Register<IDataStore<IEnumerable<HistoricCalculation>>>(
            new JsonFileDataStore<HistoricCalculation>(internalFileStore, "History.json"));
        registrar.Register<IDataStore<IEnumerable<MemoryItem>>>(
            new JsonFileDataStore<MemoryItem>(internalFileStore, "Memory.json"));
        // Exchange rates use their own Android store instead of the JSON list store, because they
        // are one timestamped object rather than a list.
        registrar.Register<IDataStore<TimestampedExchangeRates>>(new AndroidExchangeRatesDataStore(context));
        // The timeout text is parsed with the invariant culture, so a value such as "30.5" reads
        // the same whatever the device locale. Text that does not parse throws FormatException
        // here, while registration is still running.
        registrar.Register<IExchangeRatesResource>(new AndroidExchangeRatesResource(
            resources.GetString(Resource.String.ExchangeRatesBaseUrl),
            resources.GetString(Resource.String.ExchangeRatesAppId),
            double.Parse(resources.GetString(Resource.String.ExchangeRatesRequestTimeoutInSeconds), CultureInfo.InvariantCulture)));
        // The same licence service instance is registered under both the licence and the
        // product-data interfaces, so any state it holds is shared between them.
        registrar.Register<IProductLicenceService>(productLicenceService);
        registrar.Register<IProductDataService>(productLicenceService);
        registrar.Register<IEventTracker>(new AndroidEventTracker());
        registrar.Register<IUriLauncher>(new AndroidUriLauncher(context));
        // The cast throws InvalidCastException unless the context is the MainActivity. The
        // progress indicator registered here is the activity's existing view, not a new object.
        registrar.Register<IProgressIndicatorView>(((MainActivity) context).ProgressIndicatorView);
        registrar.Register<IMessageView>(new AndroidMessageView(context));
        // With no type argument the navigator is registered under its static type, INavigator.
        registrar.Register(navigator);
        // One no-op instance serves the tile service and all three updater interfaces.
        registrar.Register<ILiveTilesService>(liveTiles);
        registrar.Register<ICalculatorLiveTilesUpdater>(liveTiles);
        registrar.Register<ICurrencyLiveTileUpdater>(liveTiles);
        registrar.Register<IUnitsLiveTileUpdater>(liveTiles);
        registrar.Register<IConfiguration>(new AndroidConfiguration());
    }

}

}
