using Android.Content;
using Android.Util;
using Android.Widget;

namespace Calculator2.Droid.Views
{
    /// <summary>
    /// Base of the full-screen pages (products, settings, about, history) that MainActivity lays
    /// over the calculator. Each is the root of its own layout, so its children exist only once
    /// inflation has finished; subclasses look them up on their first BindTo.
    /// </summary>
    internal abstract class PageView : FrameLayout
    {
        private const int OpenAnimationDurationInMilliseconds = 200;
        private bool _open;

        protected PageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Setting this only shows or hides the page. Closing from the page itself goes through its
        /// view model's OnClose, so that the navigation state pops the page as well.
        /// </summary>
        public bool IsOpen
        {
            get => _open;
            set
            {
                // An unchanged value does nothing, so a repeated open does not replay the fade.
                if (value == _open)
                {
                    return;
                }

                _open = value;
                this.SetVisibility(value);

                if (value)
                {
                    Alpha = 0f;
                    Animate().Alpha(1f).SetDuration(OpenAnimationDurationInMilliseconds);
                }
            }
        }
    }
}
