/*
 * Builds and owns the main page view model. Its callbacks, and those of its menu and title bar
 * children, become actions sent through the dispatcher. The constructor then subscribes the menu,
 * the title bar and the back button state to the store. `Dispose` ends every one of these
 * subscriptions at once.
 */
using System;
using System.Reactive.Disposables;
using Calculator2.Domain;
using Calculator2.Domain.ExchangeRates;
using Calculator2.Domain.LiveTiles;
using Calculator2.Domain.MainPage;
using Calculator2.Domain.Navigation;
using Calculator2.Domain.Preferences;
using Calculator2.Views.MainPage.MainMenu;
using Calculator2.Views.MainPage.TitleBar;
using Calculator2.Views.Resources;
using Flux;

namespace Calculator2.Views.MainPage
{
    public class MainPageOrchestrator: IPageOrchestrator<MainPageViewModel>
    {
        private readonly IDisposable _subscriptions;
        internal MainPageOrchestrator(IStore<State> store, IDispatcher dispatcher, IConfiguration configuration, IResourceLoader resourceLoader)
        {
            // The entry is offered only when the configuration enables it and the user has not yet
            // interacted with it. This value is read once from the current state and is not
            // observed afterwards.
            var isDownloadForMobileEnabled = configuration.IsDownloadForMobileEnabled &&
                                             !store.GetState().Preferences.InteractedWithDownloadForMobile;
            ViewModel = new MainPageViewModel
            {
                IsDownloadForMobileEnabled = isDownloadForMobileEnabled,
                OnKeyEnter = key => dispatcher.Dispatch(new EnterKeyAction(key)),
                OnGoToPage = pageKey => dispatcher.Dispatch(new Domain.About.OpenUrlAction(Config.Urls[pageKey])),
                OnPageModeChange = mode => dispatcher.Dispatch(new UpdatePageModeAction(mode)),

                MainMenuViewModel = MainMenuViewModelFactory.Create(dispatcher, configuration, resourceLoader),
                TitleBarViewModel = new TitleBarViewModel
                {
                    OnUpdateRates = () => dispatcher.Dispatch(new UpdateExchangeRatesAction()),
                    OnOpenHistory = () => dispatcher.Dispatch(new NavigateToPageAction(Page.History)),
                    OnPinToStart = () => dispatcher.Dispatch(new PinToStartAction()),
                    OnSetAngleMode = angleMode => dispatcher.Dispatch(new UpdateAngleModeAction(angleMode))
                }
            };

            // The subscriptions are created after the view model is built because they write into
            // `ViewModel` and its children. Grouping them means a single `Dispose` releases all of
            // them.
            _subscriptions = new CompositeDisposable(
                ViewModel.MainMenuViewModel.CreateSubscription(store),
                ViewModel.TitleBarViewModel.CreateSubscription(store, resourceLoader),
                store.ObserveState(state => state.IsBackEnabled).SubscribeForUI(value => ViewModel.IsBackButtonEnabled = value));
        }

        public MainPageViewModel ViewModel { get; }

        public void Dispose()
        {
            _subscriptions.Dispose();
        }
    }
}
