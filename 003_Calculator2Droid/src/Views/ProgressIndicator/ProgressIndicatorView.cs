using System.Threading.Tasks;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Calculator2.Views.ProgressIndicator;

namespace Calculator2.Droid.Views.ProgressIndicator
{
    /// <summary>
    /// Strip with a progress bar and a message, hidden until shown. The store subscriptions call
    /// it without an error handler, so none of its tasks fault.
    /// </summary>
    internal sealed class ProgressIndicatorView : FrameLayout, IProgressIndicatorView
    {
        private const int FlashDurationInMilliseconds = 3000;
        private readonly TextView _messageTextView;
        private readonly View _progressBar;

        /// <summary>
        /// Counts every show, flash and hide, so a flash that ends hides the strip only if nothing
        /// was shown after it.
        /// </summary>
        private int _version;

        public ProgressIndicatorView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Inflate(Context, Resource.Layout.view_progress_indicator, this);
            _progressBar = FindViewById(Resource.Id.progressIndicatorProgressBar);
            _messageTextView = FindViewById<TextView>(Resource.Id.progressIndicatorMessageTextView);
            this.SetVisibility(false);
        }

        /// <summary>
        /// Shows the message without the progress bar, then hides it after a few seconds.
        /// </summary>
        public async Task FlashMessageAsync(string message)
        {
            var version = Show(message, false);

            await Task.Delay(FlashDurationInMilliseconds);

            if (version == _version)
            {
                this.SetVisibility(false);
            }
        }

        public Task ShowAsync(string message)
        {
            Show(message, true);
            return Task.CompletedTask;
        }

        public Task HideAsync()
        {
            _version++;
            this.SetVisibility(false);
            return Task.CompletedTask;
        }

        private int Show(string message, bool inProgress)
        {
            _messageTextView.Text = message;
            _progressBar.SetVisibility(inProgress);
            this.SetVisibility(true);
            return ++_version;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _messageTextView.Dispose();
                _progressBar.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
