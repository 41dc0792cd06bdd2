using System;
using System.Windows.Input;
using Calculator2.Common;

namespace Calculator2.Views.AboutPage
{
    public class AboutPageViewModel
    {
        public AboutPageViewModel()
        {
            // The callback is read only when the command runs, so it can be set later; if it is
            // still null then, the call throws.
            GoToPageCommand = new RelayCommand<string>(pageKey => { OnGoToPage(pageKey); });
            EmailDeveloperCommand = new RelayCommand(() => { OnEmailDeveloper(); });
        }

        /// <summary>
        /// The upper year is recomputed from today's date on every read.
        /// </summary>
        public string CopyrightText => $"Copyright © 2012-{DateTime.Today.Year}";

        public ICommand GoToPageCommand { get; }

        public ICommand EmailDeveloperCommand { get; }

        internal Action<string> OnGoToPage { get; set; }

        internal Action OnEmailDeveloper { get; set; }

        public Action OnClose { get; internal set; }
    }
}
