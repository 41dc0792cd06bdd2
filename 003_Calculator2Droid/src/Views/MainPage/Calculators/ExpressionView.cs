/*
 * Hosts the expression text in a horizontal scroll view inflated from a layout, and scrolls to the
 * right end whenever the text view lays out again, so the end of a long expression stays in view.
 * ExpressionText reads and writes the inner text view directly.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Views;
using static System.ObservableExtensions;
using R = Calculator2.Droid.Resource;

namespace Calculator2.Droid.Views.MainPage.Calculators
{
    internal sealed class ExpressionView : FrameLayout
    {
        #region fields

        private readonly HorizontalScrollView _scrollView;
        private readonly System.IDisposable _subscription;
        private readonly TextView _textView;

        #endregion

        #region constructor

        public ExpressionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflates with this view as parent, so the lookups below find the inner views.
            Inflate(Context, R.Layout.expressionview, this);

            _textView = FindViewById<TextView>(R.Id.expressionview_textview);
            _scrollView = FindViewById<HorizontalScrollView>(R.Id.expressionview_scrollview);

            _subscription = _textView
                .ObserveLayoutChange()
                .Subscribe(_ => { _scrollView.ScrollTo(_textView.Width, 0); });
        }

        #endregion

        #region properties

        public string ExpressionText
        {
            get => _textView.Text;
            set => _textView.Text = value;
        }

        #endregion

        #region iBinder

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _subscription.Dispose();
                _scrollView.Dispose();
                _textView.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
