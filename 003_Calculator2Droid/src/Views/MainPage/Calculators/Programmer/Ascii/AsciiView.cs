/*
 * Shows an ASCII keypad together with the resulting word. The constructor inflates the layout and
 * finds the grid and the text view. SetLayoutInflater must be called before BindTo, because BindTo
 * uses the stored inflater to create one button per key view model. The text view tracks AsciiWord
 * through SelectDistinct on the property-change stream, and each button click executes its own
 * key's select command. All subscriptions collect in one CompositeDisposable, which Dispose
 * releases along with the buttons and the found views.
 */
using System;
using System.Collections.ObjectModel;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Calculator2.Common;
using Calculator2.Views.MainPage.Calculators.Programmer.Ascii;
using GridLayout = AndroidX.GridLayout.Widget.GridLayout;

namespace Calculator2.Droid.Views.MainPage.Calculators.Programmer.Ascii
{
    sealed class AsciiView : FrameLayout
    {
        /// <summary>
        /// Buttons are kept here only so Dispose can release each wrapper.
        /// </summary>
        readonly Collection<Button> _asciiButtons = new Collection<Button>();
        readonly GridLayout _asciiGridLayout;
        readonly TextView _asciiTextView;
        LayoutInflater _inflater;
        /// <summary>
        /// Stays null until BindTo runs.
        /// </summary>
        System.Reactive.Disposables.CompositeDisposable _subscriptions;

        public AsciiView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Inflate(Context, Resource.Layout.view_ascii, this);
            _asciiGridLayout = FindViewById<GridLayout>(Resource.Id.ascii_grid);
            _asciiTextView = FindViewById<TextView>(Resource.Id.ascii_text);
        }

        public void SetLayoutInflater(LayoutInflater inflater)
        {
            _inflater = inflater;
        }

        public void BindTo(AsciiViewModel asciiViewModel)
        {
            var viewModelChanged = asciiViewModel.ObserveProperties();

            _subscriptions = new System.Reactive.Disposables.CompositeDisposable(
                viewModelChanged.SelectDistinct(vm => vm.AsciiWord)
                    .Subscribe(word => _asciiTextView.Text = word));

            foreach (var asciiKeyViewModel in asciiViewModel.AsciiKeyViewModels)
            {
                // Passing the grid with attachToRoot false gives the button the grid's layout
                // parameters without adding it; AddView below does the adding.
                var asciiButton = (Button) _inflater.Inflate(Resource.Layout.button_ascii, _asciiGridLayout, false);
                asciiButton.Text = asciiKeyViewModel.Content;
                _asciiButtons.Add(asciiButton);
                _asciiGridLayout.AddView(asciiButton);

                // The foreach variable is fresh on each iteration, so each lambda runs the command
                // of the key its button was created for, not the last key.
                _subscriptions.Add(asciiButton.ObserveClick().Subscribe(_ => asciiKeyViewModel.SelectCommand.Execute(null)));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Uses a null check because Dispose can run without BindTo ever having run.
                _subscriptions?.Dispose();
                foreach (var asciiButton in _asciiButtons)
                {
                    asciiButton.Dispose();
                }
                _asciiGridLayout.Dispose();
                _asciiTextView.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
