/*
 * Builds the About page view model and turns each of its callbacks into one dispatched action:
 * opening a link, emailing support, or going back. The view only raises commands and never touches
 * the dispatcher itself.
 */
using Flux;
using Calculator2.Domain;
using Calculator2.Domain.About;
using Calculator2.Domain.Navigation;
using Calculator2.Domain.Resources;
using Calculator2.Views.Resources;

namespace Calculator2.Views.AboutPage
{
    public class AboutPageOrchestrator : IPageOrchestrator<AboutPageViewModel>
    {
        public AboutPageOrchestrator(IDispatcher dispatcher, IResourceLoader resourceLoader)
        {
            ViewModel = new AboutPageViewModel
            {
                OnGoToPage = pageKey =>
                {
                    // The change-history link comes from localized resources. Every other key must
                    // exist in Config.Urls, or the lookup throws before anything is dispatched.
                    var url = pageKey == "ChangeHistory"
                        ? resourceLoader.GetString(ResourceKey.ChangeHistoryUrl)
                        : Config.Urls[pageKey];

                    dispatcher.Dispatch(new OpenUrlAction(url));
                },
                OnEmailDeveloper = () =>
                {
                    dispatcher.Dispatch(new EmailSupportAction());
                },
                OnClose = () =>
                {
                    dispatcher.Dispatch(new GoBackAction());
                }
            };
        }

        public AboutPageViewModel ViewModel { get; }
    }
}
