using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using Android.Content;
using Android.Util;
using Android.Widget;
using Calculator2.Views.AboutPage;

namespace Calculator2.Droid.Views.AboutPage
{
    /// <summary>
    /// About page: copyright, links, an e-mail button and a close button.
    /// </summary>
    internal sealed class AboutView : PageView
    {
        /// <summary>
        /// Each link button sends its page key; "ChangeHistory" comes from the resources, every
        /// other key must be one of Config.Urls.
        /// </summary>
        private static readonly Dictionary<int, string> PageKeysByButtonId = new Dictionary<int, string>
        {
            [Resource.Id.aboutUserGuideButton] = "UserGuide",
            [Resource.Id.aboutChangeHistoryButton] = "ChangeHistory",
            [Resource.Id.aboutPrivacyPolicyButton] = "PrivacyPolicy",
            [Resource.Id.aboutGetItOnGooglePlayButton] = "GetItOnGooglePlay",
            [Resource.Id.aboutGetItOnWindowsButton] = "GetItOnWindows",
            [Resource.Id.aboutDownloadOnTheAppStoreButton] = "DownloadOnTheAppStore"
        };

        private Button _closeButton;
        private TextView _copyrightTextView;
        private Button _emailButton;
        /// <summary>
        /// Built from the keys of PageKeysByButtonId, so only buttons listed there are found and
        /// subscribed.
        /// </summary>
        private List<Button> _linkButtons;
        private IDisposable _subscriptions;

        public AboutView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// MainActivity binds a new view model on every opening, so the previous bindings are
        /// dropped first.
        /// </summary>
        public void BindTo(AboutPageViewModel viewModel)
        {
            _subscriptions?.Dispose();

            // A null _closeButton marks that the lookups have not run yet. All the view fields are
            // set together, so this one check covers them all.
            if (_closeButton == null)
            {
                _copyrightTextView = FindViewById<TextView>(Resource.Id.aboutCopyrightTextView);
                _emailButton = FindViewById<Button>(Resource.Id.aboutEmailButton);
                _closeButton = FindViewById<Button>(Resource.Id.aboutCloseButton);
                // The buttons are found in the dictionary's key order. The click handler maps each
                // click back by its id, so that order has no effect.
                _linkButtons = PageKeysByButtonId.Keys.Select(id => FindViewById<Button>(id)).ToList();
            }

            _copyrightTextView.Text = viewModel.CopyrightText;

            var subscriptions = new CompositeDisposable
            {
                _emailButton.ObserveClick().Subscribe(_ => viewModel.EmailDeveloperCommand.Execute(null)),
                _closeButton.ObserveClick().Subscribe(_ => viewModel.OnClose())
            };

            foreach (var linkButton in _linkButtons)
            {
                // One handler serves every link button: the Id of the emitted button selects the
                // page key sent to GoToPageCommand.
                subscriptions.Add(linkButton.ObserveClick()
                    .Subscribe(button => viewModel.GoToPageCommand.Execute(PageKeysByButtonId[button.Id])));
            }

            // The new set replaces the one disposed at the top, so exactly one set of handlers is
            // live per bound view model.
            _subscriptions = subscriptions;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The subscriptions are disposed before the buttons they observe.
                _subscriptions?.Dispose();
                _copyrightTextView?.Dispose();
                _emailButton?.Dispose();
                _closeButton?.Dispose();
                _linkButtons?.ForEach(button => button.Dispose());
            }

            base.Dispose(disposing);
        }
    }
}
