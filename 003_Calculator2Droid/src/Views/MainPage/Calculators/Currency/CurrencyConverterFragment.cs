/*
 * Runs a currency converter calculator screen: it inflates one layout, caches every widget it
 * needs in fields, and then connects those widgets to a view model taken from a
 * CurrencyCalculatorOrchestrator resolved through the shared container. Changes to view-model
 * properties flow one way into widget text, images and selected state, while clicks and long
 * clicks flow the other way into view-model commands. All of those subscriptions sit in a single
 * CompositeDisposable, and view-model loading starts only after they exist. The memory, favourites
 * and currency list panels are built lazily from ViewStubs the first time their content is shown,
 * and the fragment keeps them until the view is destroyed. OnDestroyView tears everything down in
 * order: the subscriptions, the orchestrator, the widget wrappers and then the base fragment.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Calculator2.Common;
using Calculator2.Core;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Droid.Views.MainPage.Calculators.Currency.Favourites;
using Calculator2.Droid.Views.MainPage.Calculators.Currency.GroupedCurrencies;
using Calculator2.Droid.Views.MainPage.Calculators.Memory;
using Calculator2.Droid.Views.MainPage.Calculators.Shortcuts;
using Calculator2.Droid.Widgets;
using Calculator2.Views.MainPage.Calculators.Currency;
using Calculator2.Views.MainPage.Calculators.Currency.Favourites;
using Calculator2.Views.MainPage.Calculators.Currency.GroupedCurrencies;
using Calculator2.Views.MainPage.Calculators.Memory;
using View = Android.Views.View;

namespace Calculator2.Droid.Views.MainPage.Calculators.Currency
{
    /// <summary>
    /// Apart from the animation constants, the fragment's state is the cached widget references,
    /// the orchestrator and the subscription bag, all created in OnCreateView and released in
    /// OnDestroyView.
    /// </summary>
    internal sealed class CurrencyConverterFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Both convert buttons take this many milliseconds to slide back into place after a
        /// switch, in either the vertical or the horizontal variant.
        /// </summary>
        private const int SwitchConversionAnimationDurationInMilliseconds = 150;
        /// <summary>
        /// The currency list takes this long to fade in from fully transparent and to slide up to
        /// its layout position.
        /// </summary>
        private const int OpenCurrenciesAnimationDurationInMilliseconds = 200;
        /// <summary>
        /// The currency list starts this many pixels below its layout position, because SetY works
        /// in pixels, and then slides up by the same amount as it opens.
        /// </summary>
        private const int OpenCurrenciesAnimationOffset = 50;
        private Button _addButton;
        private Button _clearButton;
        private CommandBar _commandBar;
        private View _contentButtons;
        private DisplayTextView _convertedDisplayTextView;
        private View _convertFromButton;
        private ResourceImageView _convertFromFlagImageView;
        private TextView _convertFromTextView;
        private View _convertToButton;
        private ResourceImageView _convertToFlagImageView;
        private TextView _convertToTextView;
        private CurrenciesListView _currenciesListView;
        private Button _decimalPointButton;
        private Button _deleteButton;
        private DisplayTextView _displayTextView;
        private Button _divideButton;
        private Button _eightButton;
        private Button _equalsButton;
        private TextView _expressionTextView;
        private FavouriteCurrencyConversionsListView _favouriteCurrencyConversionsListView;
        private Button _favouritesButton;
        private Button _fiveButton;
        private Button _fourButton;
        private Button _memoryButton;
        private MemoryListView _memoryListView;
        private Button _multiplyButton;
        private Button _negateButton;
        private Button _nineButton;
        private View _numberButtons;
        private Button _oneButton;
        private CurrencyCalculatorOrchestrator _orchestrator;
        private Button _percentageButton;
        private Button _sevenButton;
        private Button _sixButton;
        /// <summary>
        /// This holds every binding created in BindToViewModel. Disposing it first in OnDestroyView
        /// stops callbacks from reaching widgets that are about to be disposed.
        /// </summary>
        private IDisposable _subscriptions;
        private Button _subtractButton;
        private Button _switchConversionButton;
        private Button _threeButton;
        private Button _twoButton;
        private Button _zeroButton;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The container is passed with attachToRoot false, so the inflated root gets the
            // container's layout params but is not attached here. The fragment attaches the
            // returned view itself.
            var view = inflater.Inflate(Resource.Layout.fragment_currency_converter, container, false);
            // Every widget is looked up before BindToViewModel runs, because the subscription
            // callbacks and Show methods dereference these fields without null checks, except for
            // the lazily inflated list views.
            _zeroButton = view.FindViewById<Button>(Resource.Id.zeroButton);
            _oneButton = view.FindViewById<Button>(Resource.Id.oneButton);
            _twoButton = view.FindViewById<Button>(Resource.Id.twoButton);
            _threeButton = view.FindViewById<Button>(Resource.Id.threeButton);
            _fourButton = view.FindViewById<Button>(Resource.Id.fourButton);
            _fiveButton = view.FindViewById<Button>(Resource.Id.fiveButton);
            _sixButton = view.FindViewById<Button>(Resource.Id.sixButton);
            _sevenButton = view.FindViewById<Button>(Resource.Id.sevenButton);
            _eightButton = view.FindViewById<Button>(Resource.Id.eightButton);
            _nineButton = view.FindViewById<Button>(Resource.Id.nineButton);
            _addButton = view.FindViewById<Button>(Resource.Id.addButton);
            _subtractButton = view.FindViewById<Button>(Resource.Id.subtractButton);
            _multiplyButton = view.FindViewById<Button>(Resource.Id.multiplyButton);
            _divideButton = view.FindViewById<Button>(Resource.Id.divideButton);
            _negateButton = view.FindViewById<Button>(Resource.Id.negateButton);
            _percentageButton = view.FindViewById<Button>(Resource.Id.percentageButton);
            _decimalPointButton = view.FindViewById<Button>(Resource.Id.decimalPointButton);
            _equalsButton = view.FindViewById<Button>(Resource.Id.equalsButton);
            _deleteButton = view.FindViewById<Button>(Resource.Id.deleteButton);
            _switchConversionButton = view.FindViewById<Button>(Resource.Id.switchConversionButton);
            _favouritesButton = view.FindViewById<Button>(Resource.Id.favouritesButton);
            _memoryButton = view.FindViewById<Button>(Resource.Id.memoryButton);
            _clearButton = view.FindViewById<Button>(Resource.Id.clearButton);
            _contentButtons = view.FindViewById(Resource.Id.contentButtons);
            _numberButtons = view.FindViewById(Resource.Id.numberButtons);
            _displayTextView = view.FindViewById<DisplayTextView>(Resource.Id.displayTextView);
            _convertedDisplayTextView = view.FindViewById<DisplayTextView>(Resource.Id.convertedDisplayTextView);
            _convertFromTextView = view.FindViewById<TextView>(Resource.Id.convertFromTextView);
            _convertToTextView = view.FindViewById<TextView>(Resource.Id.convertToTextView);
            _convertFromButton = view.FindViewById(Resource.Id.convertFromButton);
            _convertToButton = view.FindViewById(Resource.Id.convertToButton);
            _convertFromFlagImageView = view.FindViewById<ResourceImageView>(Resource.Id.convertFromFlagImageView);
            _convertToFlagImageView = view.FindViewById<ResourceImageView>(Resource.Id.convertToFlagImageView);
            _expressionTextView = view.FindViewById<TextView>(Resource.Id.expressionTextView);
            _commandBar = view.FindViewById<CommandBar>(Resource.Id.commandBar);
            // The root view is passed along because the ViewStubs for the lazy panels are found
            // beneath it later, when visible content changes.
            BindToViewModel(view);
            return view;
        }

        private void BindToViewModel(View view)
        {
            // The fragment keeps the orchestrator in a field so that it can dispose it together
            // with the view in OnDestroyView.
            _orchestrator = Singleton.Current.Resolve<CurrencyCalculatorOrchestrator>();
            var viewModel = _orchestrator.ViewModel;
            // Each branch below projects one property from this stream with SelectDistinct and
            // writes the value into exactly one widget. Click streams map each key to a command,
            // and the key's identity is sent as the string name of an enum value. Digits, the
            // decimal point, clear, backspace, equals, percentage, the operators and negate all go
            // through CalculatorActionCommand. A long press on delete sends Clear, the same as the
            // clear button. Memory and favourites go through ChangeVisibleContentCommand. A long
            // press on a convert button opens the context menu of the matching display.
            var currencyCalculatorObservable = viewModel.ObserveProperties();
            _subscriptions = new CompositeDisposable
            {
                ShortcutsDialog.BindTo(Context, viewModel.ShortcutsViewModel),
                currencyCalculatorObservable
                    .SelectDistinct(vm => vm.Expression)
                    .Subscribe(expression => { _expressionTextView.Text = expression; }),
                currencyCalculatorObservable
                    .SelectDistinct(vm => vm.VisibleContent)
                    .Subscribe(content =>
                    {
                        // Only one content value applies at a time, so at most one of the three
                        // panels is asked to show and the other two are hidden. For example, with
                        // Favourites the favourites button is selected, the memory and currency
                        // panels are hidden, and every operator and number key is hidden. The
                        // content buttons stay visible because Favourites is in the list below.
                        _memoryButton.Selected = content == Content.Memory;
                        _favouritesButton.Selected = content == Content.Favourites;
                        ShowMemory(content == Content.Memory, view, viewModel.MemoryViewModel);
                        ShowFavourites(content == Content.Favourites, view,
                            viewModel.FavouriteCurrencyConversionsViewModel);
                        ShowCurrencies(content == Content.Currencies, view,
                            viewModel.GroupedCurrenciesViewModel);
                        // The operator keys, the number pad and equals appear only when content is
                        // Default, so any open panel takes over the keypad area.
                        _negateButton.SetVisibility(content == Content.Default);
                        _percentageButton.SetVisibility(content == Content.Default);
                        _divideButton.SetVisibility(content == Content.Default);
                        _multiplyButton.SetVisibility(content == Content.Default);
                        _numberButtons.SetVisibility(content == Content.Default);
                        _subtractButton.SetVisibility(content == Content.Default);
                        _addButton.SetVisibility(content == Content.Default);
                        _equalsButton.SetVisibility(content == Content.Default);
                        // The content row is visible for Default, Favourites and Memory, and
                        // hidden for Currencies or any other value. This means the currency list
                        // hides both the keypad and the content buttons.
                        _contentButtons.SetVisibility(new[]
                        {
                            Content.Default, Content.Favourites, Content.Memory
                        }.Contains(content));
                    }),
                currencyCalculatorObservable
                    .SelectDistinct(vm => vm.CurrencyDecimalSeparator)
                    .Subscribe(separator => { _decimalPointButton.Text = separator; }),
                currencyCalculatorObservable
                    .SelectDistinct(vm => vm.ConvertFromFlagName)
                    .Subscribe(name => { _convertFromFlagImageView.ImageResource = name; }),
                currencyCalculatorObservable
                    .SelectDistinct(vm => vm.ConvertToFlagName)
                    .Subscribe(name => { _convertToFlagImageView.ImageResource = name; }),
                currencyCalculatorObservable
                    .SelectDistinct(vm => vm.ConvertFromName)
                    .Subscribe(name => { _convertFromTextView.Text = name; }),
                currencyCalculatorObservable
                    .SelectDistinct(vm => vm.ConvertToName)
                    .Subscribe(name => { _convertToTextView.Text = name; }),
                currencyCalculatorObservable
                    .SelectDistinct(vm => vm.IsConvertFromHighlighted)
                    .Subscribe(highlighted => { _convertFromTextView.Selected = highlighted; }),
                currencyCalculatorObservable
                    .SelectDistinct(vm => vm.IsConvertToHighlighted)
                    .Subscribe(highlighted => { _convertToTextView.Selected = highlighted; }),
                _zeroButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Zero.ToString())),
                _oneButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.One.ToString())),
                _twoButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Two.ToString())),
                _threeButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Three.ToString())),
                _fourButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Four.ToString())),
                _fiveButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Five.ToString())),
                _sixButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Six.ToString())),
                _sevenButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Seven.ToString())),
                _eightButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Eight.ToString())),
                _nineButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Nine.ToString())),
                _decimalPointButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.DecimalPoint.ToString())),
                _clearButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Clear.ToString())),
                _deleteButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Backspace.ToString())),
                _deleteButton.ObserveLongClick()
                    .Subscribe(_ =>
                        viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Clear.ToString())),
                _equalsButton.ObserveClick()
                    .Subscribe(_ =>
                        viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Equals.ToString())),
                _addButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Add.ToString())),
                _subtractButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Subtract.ToString())),
                _multiplyButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Multiply.ToString())),
                _divideButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Divide.ToString())),
                _percentageButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(
                        CalculatorActionId.Percentage.ToString())),
                _negateButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.Negate.ToString())),
                _memoryButton.ObserveClick()
                    .Subscribe(_ => viewModel.ChangeVisibleContentCommand.Execute(Content.Memory.ToString())),
                _favouritesButton.ObserveClick()
                    .Subscribe(_ =>
                        viewModel.ChangeVisibleContentCommand.Execute(Content.Favourites.ToString())),
                _convertFromButton.ObserveLongClick()
                    .Subscribe(_ => { _displayTextView.OpenContextMenu(); }),
                _convertToButton.ObserveLongClick()
                    .Subscribe(_ => { _convertedDisplayTextView.OpenContextMenu(); }),
                _convertFromButton.ObserveClick()
                    .Subscribe(_ => viewModel.ConvertFromCommand.Execute(null)),
                _convertToButton.ObserveClick()
                    .Subscribe(_ => viewModel.ConvertToCommand.Execute(null)),
                _switchConversionButton.ObserveClick()
                    .Subscribe(_ =>
                    {
                        // The command runs before the animation starts. The buttons then slide
                        // from offset positions back to their layout spots while the view-model
                        // updates refresh their names and flags through the subscriptions above.
                        viewModel.SwitchConversionCommand.Execute(null);
                        PlaySwitchConversionAnimation();
                    })
            };
            // The two displays and the command bar bind themselves to their own child view models.
            // These bindings are not added to _subscriptions.
            _displayTextView.BindTo(viewModel.DisplayViewModel);
            _convertedDisplayTextView.BindTo(viewModel.ConvertedDisplayViewModel);
            _commandBar.BindTo(viewModel.CommandBarViewModel);
            // Load is called last, after every subscription and binding exists, so any property
            // changes it raises reach the widgets.
            viewModel.Load();
        }

        /// <summary>
        /// Unlike the other two panels, showing this one plays the open animation on every call,
        /// not only the first. Hiding it just sets it invisible, with no animation.
        /// </summary>
        private void ShowCurrencies(bool show, View view, GroupedCurrenciesViewModel currenciesViewModel)
        {
            if (show)
            {
                InflateCurrenciesView(view, currenciesViewModel);
                OpenCurrenciesListView();
            }
            else
            {
                // The field stays null until Currencies has been shown once, so a hide request
                // before that does nothing.
                _currenciesListView?.SetVisibility(false);
            }
        }

        /// <summary>
        /// On show, the panel is created if needed, so the null-conditional visibility call below
        /// always finds it. On hide, a panel that was never created is simply skipped.
        /// </summary>
        private void ShowFavourites(bool show, View view, FavouriteCurrencyConversionsViewModel favouritesViewModel)
        {
            if (show)
            {
                InflateFavouritesView(view, favouritesViewModel);
            }

            _favouriteCurrencyConversionsListView?.SetVisibility(show);
        }

        /// <summary>
        /// This follows the same pattern as ShowFavourites: inflate on first show, then set
        /// visibility from show, which is a no-op while the panel has never been inflated.
        /// </summary>
        private void ShowMemory(bool show, View view, MemoryViewModel viewModel)
        {
            if (show)
            {
                InflateMemoryView(view, viewModel);
            }

            _memoryListView?.SetVisibility(show);
        }

        /// <summary>
        /// The null guard makes inflation happen once per view. After Inflate, a ViewStub removes
        /// itself from the hierarchy, so a second lookup of the stub would return null and Inflate
        /// would throw.
        /// </summary>
        private void InflateCurrenciesView(View view, GroupedCurrenciesViewModel currenciesViewModel)
        {
            if (_currenciesListView != null)
            {
                return;
            }

            // The using block disposes only the managed wrapper of the stub. After Inflate the
            // stub has already been replaced in the hierarchy by the inflated layout.
            using (var viewStub = view.FindViewById<ViewStub>(Resource.Id.groupedCurrenciesStubView))
            {
                viewStub.Inflate();
            }

            // The inflated list is found by its own id under the root and bound once. It also
            // receives the fragment's LayoutInflater.
            _currenciesListView = view.FindViewById<CurrenciesListView>(Resource.Id.currenciesListView);
            _currenciesListView.BindTo(currenciesViewModel, LayoutInflater);
        }

        /// <summary>
        /// This follows the same one-time pattern as InflateCurrenciesView: return early if the
        /// favourites list already exists, otherwise inflate its stub, look up the list and bind
        /// it.
        /// </summary>
        private void InflateFavouritesView(View view, FavouriteCurrencyConversionsViewModel favouritesViewModel)
        {
            if (_favouriteCurrencyConversionsListView != null)
            {
                return;
            }

            using (var viewStub = view.FindViewById<ViewStub>(Resource.Id.favouriteCurrencyConversionsStubView))
            {
                viewStub.Inflate();
            }

            _favouriteCurrencyConversionsListView =
                view.FindViewById<FavouriteCurrencyConversionsListView>(Resource
                    .Id.favouriteCurrencyConversionsListView);
            _favouriteCurrencyConversionsListView.BindTo(favouritesViewModel);
        }

        /// <summary>
        /// This is the same one-time stub inflation, applied to the memory list.
        /// </summary>
        private void InflateMemoryView(View view, MemoryViewModel viewModel)
        {
            if (_memoryListView != null)
            {
                return;
            }

            using (var viewStub = view.FindViewById<ViewStub>(Resource.Id.memoryStubView))
            {
                viewStub.Inflate();
            }

            _memoryListView = view.FindViewById<MemoryListView>(Resource.Id.memoryListView);
            _memoryListView.BindTo(viewModel);
        }

        /// <summary>
        /// The isTabletPortrait resource boolean selects the vertical slide. Every other
        /// configuration uses the horizontal slide.
        /// </summary>
        private void PlaySwitchConversionAnimation()
        {
            if (Resources.GetBoolean(Resource.Boolean.isTabletPortrait))
            {
                PlayPortraitSwitchConversionAnimation();
            }
            else
            {
                PlayLandscapeSwitchConversionAnimation();
            }
        }

        private void PlayPortraitSwitchConversionAnimation()
        {
            // Each button is moved by its own height toward the other's slot and then animated
            // back to translation zero. For example, with the from-button at y 0 and the to-button
            // at y 100, both 100 tall, the from-button jumps to 100 and the to-button to 0, so
            // they look swapped before sliding home. The animations begin on their own without an
            // explicit Start call.
            _convertFromButton.SetY(_convertFromButton.GetY() + _convertFromButton.Height);
            _convertToButton.SetY(_convertToButton.GetY() - _convertToButton.Height);
            _convertFromButton
                .Animate()
                .TranslationY(0f)
                .SetInterpolator(new AccelerateDecelerateInterpolator())
                .SetDuration(SwitchConversionAnimationDurationInMilliseconds);
            _convertToButton
                .Animate()
                .TranslationY(0f)
                .SetInterpolator(new AccelerateDecelerateInterpolator())
                .SetDuration(SwitchConversionAnimationDurationInMilliseconds);
        }

        private void PlayLandscapeSwitchConversionAnimation()
        {
            // This is the horizontal version of the same trick. For example, with widths of 120,
            // the from-button shifts right by 120 and the to-button left by 120, then both animate
            // TranslationX back to zero.
            _convertFromButton.SetX(_convertFromButton.GetX() + _convertFromButton.Width);
            _convertToButton.SetX(_convertToButton.GetX() - _convertToButton.Width);
            _convertFromButton
                .Animate()
                .TranslationX(0f)
                .SetInterpolator(new AccelerateDecelerateInterpolator())
                .SetDuration(SwitchConversionAnimationDurationInMilliseconds);
            _convertToButton
                .Animate()
                .TranslationX(0f)
                .SetInterpolator(new AccelerateDecelerateInterpolator())
                .SetDuration(SwitchConversionAnimationDurationInMilliseconds);
        }

        /// <summary>
        /// Visibility is set first so that the starting offset and alpha apply to a shown view. The
        /// list is pushed down by the offset, made transparent, and animated back to translation
        /// zero and full opacity.
        /// </summary>
        private void OpenCurrenciesListView()
        {
            _currenciesListView.SetVisibility(true);
            _currenciesListView.SetY(_currenciesListView.GetY() + OpenCurrenciesAnimationOffset);
            _currenciesListView.Alpha = 0f;
            _currenciesListView.Animate().TranslationY(0f).Alpha(1f)
                .SetDuration(OpenCurrenciesAnimationDurationInMilliseconds);
        }

        /// <summary>
        /// Subscriptions are disposed before anything else so that no callback touches a disposed
        /// widget. Next come the orchestrator and then each Java widget wrapper, and the base
        /// implementation runs last.
        /// </summary>
        public override void OnDestroyView()
        {
            _subscriptions?.Dispose();
            _orchestrator?.Dispose();
            _addButton?.Dispose();
            _clearButton?.Dispose();
            _commandBar?.Dispose();
            _contentButtons?.Dispose();
            _convertedDisplayTextView?.Dispose();
            _convertFromButton?.Dispose();
            _convertFromFlagImageView?.Dispose();
            _convertFromTextView?.Dispose();
            _convertToButton?.Dispose();
            _convertToFlagImageView?.Dispose();
            _convertToTextView?.Dispose();
            _currenciesListView?.Dispose();
            // The lazily inflated list fields are reset to null because the Inflate methods skip
            // their work when a field is set. A stale reference would stop the next OnCreateView
            // from inflating and binding fresh panels. The other widget fields need no reset
            // because OnCreateView assigns them again.
            _currenciesListView = null;
            _decimalPointButton?.Dispose();
            _deleteButton?.Dispose();
            _displayTextView?.Dispose();
            _divideButton?.Dispose();
            _eightButton?.Dispose();
            _equalsButton?.Dispose();
            _expressionTextView?.Dispose();
            _favouriteCurrencyConversionsListView?.Dispose();
            _favouriteCurrencyConversionsListView = null;
            _favouritesButton?.Dispose();
            _fiveButton?.Dispose();
            _fourButton?.Dispose();
            _memoryButton?.Dispose();
            _memoryListView?.Dispose();
            _memoryListView = null;
            _multiplyButton?.Dispose();
            _negateButton?.Dispose();
            _nineButton?.Dispose();
            _numberButtons?.Dispose();
            _oneButton?.Dispose();
            _percentageButton?.Dispose();
            _sevenButton?.Dispose();
            _sixButton?.Dispose();
            _subtractButton?.Dispose();
            _switchConversionButton?.Dispose();
            _threeButton?.Dispose();
            _twoButton?.Dispose();
            _zeroButton?.Dispose();
            // The base call comes after all of the fragment's own cleanup, once every reference it
            // held has been released.
            base.OnDestroyView();
        }
    }
}
