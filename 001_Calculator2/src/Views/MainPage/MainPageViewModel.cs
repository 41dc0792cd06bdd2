/*
 * Bindable root view model for the main page. It holds the title bar and menu children, the back
 * button state and the current page mode, and forwards key presses, page links and page mode
 * changes to callbacks that its orchestrator supplies.
 */
using System;
using System.Windows.Input;
using Calculator2.Common;
using Calculator2.Domain.MainPage;
using Calculator2.Views.MainPage.MainMenu;
using Calculator2.Views.MainPage.TitleBar;

namespace Calculator2.Views.MainPage
{
    public class MainPageViewModel : NotifyingModel
    {
        private bool _backButtonEnabled;

        public MainPageViewModel()
        {
            // The lambda reads `OnGoToPage` when the command runs, because that callback is
            // assigned after construction.
            GoToPageCommand = new RelayCommand<string>(pageKey => OnGoToPage(pageKey));
        }

        internal bool IsDownloadForMobileEnabled { get; set; }

        public TitleBarViewModel TitleBarViewModel { get; internal set; }

        public MainMenuViewModel MainMenuViewModel { get; internal set; }

        public Action<char> OnKeyEnter { get; internal set; }

        internal Action<PageMode> OnPageModeChange { get; set; }

        public ICommand GoToPageCommand { get; }

        public PageMode PageMode { get; private set; }

        internal Action<string> OnGoToPage { get; set; }

        public bool IsBackButtonEnabled 
        {
            get { return _backButtonEnabled; } 
            internal set { SetPropertyAndNotifyChange(ref _backButtonEnabled, value); }
        }

        /// <summary>
        /// Computed on every read, so the flyout is shown only when the feature was enabled at
        /// startup and the page is in Extended mode.
        /// </summary>
        public bool IsDownloadForMobileFlyoutVisible
        {
            get { return IsDownloadForMobileEnabled && PageMode == PageMode.Extended; }
        }

        /// <summary>
        /// Only a real change is stored and reported. Passing the current mode again leaves the
        /// state alone and does not call `OnPageModeChange`.
        /// </summary>
        public void SetPageMode(PageMode pageMode)
        {
            if (pageMode != PageMode)
            {
                PageMode = pageMode;
                OnPageModeChange(pageMode);
            }
        }
    }
}
