/*
 * Builds the download page view model, turning each store-link key into an open-URL action through
 * the Config.Urls lookup.
 */
using Flux;
using Calculator2.Domain;
using Calculator2.Domain.About;

namespace Calculator2.Views.DownloadForMobilePage
{
    public class DownloadForMobilePageOrchestrator: IPageOrchestrator<DownloadForMobilePageViewModel>
    {
        public DownloadForMobilePageOrchestrator(IDispatcher dispatcher)
        {
            ViewModel = new DownloadForMobilePageViewModel
            {
                OnGoToPage = pageKey =>
                {
                    // A key missing from the dictionary throws here.
                    dispatcher.Dispatch(new OpenUrlAction(Config.Urls[pageKey]));
                }
            };
        }

        public DownloadForMobilePageViewModel ViewModel { get; }
    }
}
