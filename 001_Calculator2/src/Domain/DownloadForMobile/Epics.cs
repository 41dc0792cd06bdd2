/*
 * Emits one UpdateInteractedWithDownloadForMobileAction for each OpenUrlAction whose URL equals
 * either of two configured download links. Other opened URLs produce nothing.
 */
using Calculator2.Domain.About;
using Calculator2.Domain.Preferences;
using Flux;
using System.Reactive.Linq;

namespace Calculator2.Domain.DownloadForMobile
{
    internal static class Epics
    {
        public static Epic UpdateInteractedWithDownloadForMobileEpic() =>
            actionsObservable =>
                actionsObservable
                    .OfType<OpenUrlAction>()
                    .Where(action =>
                        action.Url == Config.Urls["GetItOnGooglePlay"]
                        || action.Url == Config.Urls["DownloadOnTheAppStore"])
                    .Select(_ => new UpdateInteractedWithDownloadForMobileAction());
    }
}
