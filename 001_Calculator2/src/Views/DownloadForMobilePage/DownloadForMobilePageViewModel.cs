/*
 * A bindable view model whose one command forwards a page key to a callback, which the
 * orchestrator assigns after construction.
 */
using System;
using System.Windows.Input;
using Calculator2.Common;

namespace Calculator2.Views.DownloadForMobilePage
{
    public class DownloadForMobilePageViewModel
    {
        public DownloadForMobilePageViewModel()
        {
            GoToPageCommand = new RelayCommand<string>(pageKey => { OnGoToPage(pageKey); });
        }

        public ICommand GoToPageCommand { get; }

        internal Action<string> OnGoToPage { get; set; }
    }
}
