/*
 * Wires the shared exchange-rate types to Android. The resource fetches rates through an
 * OpenExchangeRatesClient built from the base URL, app id and timeout. The data store combines
 * rates loaded from the app's bundled assets with a cache kept in the app's internal files folder.
 */
using Android.Content;
using Calculator2.Droid.Infrastructure.FileStorage;
using Calculator2.Shared.Infrastructure.ExchangeRates;

namespace Calculator2.Droid.Infrastructure.ExchangeRates {

public sealed class AndroidExchangeRatesResource : ExchangeRatesResource {

    public AndroidExchangeRatesResource(string baseUrl, string appId, double requestTimeoutInSeconds) :
        base(new OpenExchangeRatesClient(baseUrl, appId, requestTimeoutInSeconds)) {}

}

public sealed class AndroidExchangeRatesDataStore : ExchangeRatesDataStore {

    public AndroidExchangeRatesDataStore(Context context) :
        base(new BundledExchangeRatesLoader(new AndroidBundledFileStore(context)),
             new ExchangeRatesCache(new AndroidInternalFileStore())) {}

}

}
