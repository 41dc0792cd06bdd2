/*
 * Shows the calculator display text and shrinks its font so the whole text fits the view's width.
 * The constructor subscribes to text changes, and OnSizeChanged also triggers a resize, so both
 * new text and a new width refit the size. BindTo pushes view-model text into Text and routes
 * popup menu clicks to the copy and paste commands. All subscriptions share one
 * CompositeDisposable that Dispose releases along with the menu.
 */
using System;
using System.Reactive.Disposables;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using Calculator2.Common;
using Calculator2.Views.MainPage.Calculators;
using static System.ObservableExtensions;
using PopupMenu = AndroidX.AppCompat.Widget.PopupMenu;
using R = Calculator2.Droid.Resource;

namespace Calculator2.Droid.Views.MainPage.Calculators
{
    internal sealed class DisplayTextView : TextView
    {
        #region fields

        /// <summary>
        /// Extra factor applied after the proportional shrink, leaving a small margin below the
        /// exact fit.
        /// </summary>
        private const float FontSizeReducerToEnsureTextFitsWidth = 0.975f;

        private readonly PopupMenu _contextMenu;
        private readonly CompositeDisposable _subscriptions;
        /// <summary>
        /// Pixel text size captured at the first resize with a real width, before any shrinking;
        /// zero until then, and all later measurements use it.
        /// </summary>
        private float _defaultDisplayTextSize;
        private DisplayViewModel _viewModel;

        #endregion

        #region constructor

        public DisplayTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Built in the constructor, so resizing works even without BindTo; BindTo adds to this
            // same collection.
            _subscriptions = new CompositeDisposable(
                this.ObserveTextChanged()
                    .Subscribe(_ => ResizeTextToFitWidth())
            );

            _contextMenu = new PopupMenu(Context, this);
            _contextMenu.Inflate(R.Menu.displaytextview);
        }

        #endregion

        #region methods

        public void BindTo(DisplayViewModel viewModel)
        {
            _viewModel = viewModel;
            
            // Removal lasts for this menu's lifetime; a later binding does not add paste back.
            if (_viewModel.IsPasteVisible == false)
            {
                _contextMenu.Menu.RemoveItem(R.Id.displaytextview_contextmenu_paste);
            }

            var viewModelChanged = viewModel.ObserveProperties();

            _subscriptions.Add(
                viewModelChanged
                    .SelectDistinct(vm => vm.DisplayText)
                    .Subscribe(text => { Text = text; }));

            _subscriptions.Add(
                this._contextMenu.ObservePopupMenuItemClick()
                    .Subscribe(e =>
                    {
                        switch (e.Item.ItemId)
                        {
                            case R.Id.displaytextview_contextmenu_copy:
                                _viewModel.CopyCommand.Execute(null);
                                break;
                            case R.Id.displaytextview_contextmenu_paste:
                                _viewModel.PasteCommand.Execute(null);
                                break;
                        }
                    }));
        }

        public void OpenContextMenu()
        {
            _contextMenu.Show();
        }

        #endregion

        #region overrides

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);

            ResizeTextToFitWidth();
        }

        #endregion

        #region iBinder

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _subscriptions.Dispose();
                _contextMenu.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region helpers

        private void ResizeTextToFitWidth()
        {
            // Before layout there is no width to fit against; OnSizeChanged resizes once one
            // exists.
            if (Width == 0)
            {
                return;
            }

            if (_defaultDisplayTextSize == 0)
            {
                _defaultDisplayTextSize = TextSize;
            }

            var widthUsingDefaultFontSize = WidthUsingDefaultFontSize();

            // Example: default 100 px, Width 500, text measuring 625 px gives floor(100 × 500 /
            // 625) = 80, times 0.975 = 78 px; text that fits gets the default size back.
            var textSize = widthUsingDefaultFontSize > Width
                ? (float) Math.Floor(_defaultDisplayTextSize * Width / widthUsingDefaultFontSize) *
                  FontSizeReducerToEnsureTextFitsWidth
                : _defaultDisplayTextSize;

            SetTextSize(ComplexUnitType.Px, textSize);
        }

        private float WidthUsingDefaultFontSize()
        {
            // Measuring at the default size on a separate Paint keeps the result independent of
            // the currently shrunk size.
            using var paint = new Paint {TextSize = _defaultDisplayTextSize};
            paint.SetTypeface(Typeface);
            return paint.MeasureText(Text);
        }

        #endregion
    }
}
