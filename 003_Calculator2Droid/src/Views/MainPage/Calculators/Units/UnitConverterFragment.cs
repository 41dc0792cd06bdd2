/*
 * Builds the unit converter screen by inflating its layout, looking up every key and display view,
 * and binding them to the view model of a UnitsCalculatorOrchestrator resolved from the app
 * container. Clicks become string parameters, the ToString of NumberKey, CalculatorActionId,
 * Operator, FunctionId or Content values, passed to the view model's commands. View model property
 * changes flow back as text, selection and visibility updates. The memory, favourites and units
 * panels sit in ViewStubs and are inflated only the first time their content is shown. All
 * subscriptions live in one CompositeDisposable created in OnCreateView and disposed, with the
 * orchestrator and the view wrappers, in OnDestroyView.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.Fragment.App;
using Calculator2.Common;
using Calculator2.Core;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Droid.Views.MainPage.Calculators.Memory;
using Calculator2.Droid.Views.MainPage.Calculators.Shortcuts;
using Calculator2.Droid.Views.MainPage.Calculators.Units.Favourites;
using Calculator2.Droid.Views.MainPage.Calculators.Units.GroupedUnits;
using Calculator2.Views.MainPage.Calculators;
using Calculator2.Views.MainPage.Calculators.Memory;
using Calculator2.Views.MainPage.Calculators.Units;
using Calculator2.Views.MainPage.Calculators.Units.Favourites;
using Calculator2.Views.MainPage.Calculators.Units.GroupedUnits;

namespace Calculator2.Droid.Views.MainPage.Calculators.Units
{
    /// <summary>
    /// Fragment whose state lives in fields set in OnCreateView and released in OnDestroyView, so
    /// each field is valid only between those two calls.
    /// </summary>
    internal sealed class UnitConverterFragment : Fragment
    {
        /// <summary>
        /// Both conversion buttons use this duration, so their swap slides finish together.
        /// </summary>
        private const int SwitchConversionAnimationDurationInMilliseconds = 150;
        private const int OpenUnitsAnimationDurationInMilliseconds = 200;
        /// <summary>
        /// Pixels the units panel starts below its resting position before sliding up; SetY works
        /// in pixels.
        /// </summary>
        private const int OpenUnitsAnimationOffset = 50;

        private Button _addButton;
        private Button _clearButton;
        private CommandBar _commandBar;
        private View _contentButtons;
        private DisplayTextView _convertedDisplayTextView;
        private View _convertFromButton;
        private TextView _convertFromTextView;
        private View _convertToButton;
        private TextView _convertToTextView;
        private Button _decimalPointButton;
        private Button _deleteButton;
        private DisplayTextView _displayTextView;
        private Button _divideButton;
        private Button _eightButton;
        private Button _equalsButton;
        private Button _exponentButton;
        private TextView _expressionTextView;
        private Button _favouritesButton;
        /// <summary>
        /// Null until the favourites panel is first shown. The null check in InflateFavouritesView
        /// uses it to inflate the stub once, and OnDestroyView resets it so a recreated view
        /// inflates again.
        /// </summary>
        private FavouriteUnitConversionsListView _favouriteUnitConversionsListView;
        private Button _fiveButton;
        private Button _fourButton;
        private Button _memoryButton;
        /// <summary>
        /// Lazily inflated like the favourites panel, by InflateMemoryView, and reset to null in
        /// OnDestroyView.
        /// </summary>
        private MemoryListView _memoryListView;
        private Button _multiplyButton;
        private Button _negateButton;
        private Button _nineButton;
        private View _numberButtons;
        private Button _oneButton;
        /// <summary>
        /// Its ViewModel drives every binding here. It is resolved in BindToViewModel and disposed
        /// in OnDestroyView.
        /// </summary>
        private UnitsCalculatorOrchestrator _orchestrator;
        private Button _sevenButton;
        private Button _sixButton;
        /// <summary>
        /// Owns every Rx subscription made in BindToViewModel, so a single Dispose stops all click
        /// and property handlers.
        /// </summary>
        private IDisposable _subscriptions;
        private Button _subtractButton;
        private Button _switchConversionButton;
        private Button _threeButton;
        private Button _twoButton;
        /// <summary>
        /// Lazily inflated by InflateUnitsView and reset to null in OnDestroyView; ShowUnits and
        /// the hide path must tolerate null.
        /// </summary>
        private UnitsExpandableListView _unitsView;
        private Button _zeroButton;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment host adds the returned view to the
            // container itself.
            var view = inflater.Inflate(Resource.Layout.unit_converter, container, attachToRoot: false);

            // Every lookup must finish before BindToViewModel, which subscribes to these fields;
            // an id missing from the layout would leave its field null.
            _zeroButton = view.FindViewById<Button>(Resource.Id.zero_button);
            _oneButton = view.FindViewById<Button>(Resource.Id.one_button);
            _twoButton = view.FindViewById<Button>(Resource.Id.two_button);
            _threeButton = view.FindViewById<Button>(Resource.Id.three_button);
            _fourButton = view.FindViewById<Button>(Resource.Id.four_button);
            _fiveButton = view.FindViewById<Button>(Resource.Id.five_button);
            _sixButton = view.FindViewById<Button>(Resource.Id.six_button);
            _sevenButton = view.FindViewById<Button>(Resource.Id.seven_button);
            _eightButton = view.FindViewById<Button>(Resource.Id.eight_button);
            _nineButton = view.FindViewById<Button>(Resource.Id.nine_button);
            _addButton = view.FindViewById<Button>(Resource.Id.add_button);
            _subtractButton = view.FindViewById<Button>(Resource.Id.subtract_button);
            _multiplyButton = view.FindViewById<Button>(Resource.Id.multiply_button);
            _divideButton = view.FindViewById<Button>(Resource.Id.divide_button);
            _negateButton = view.FindViewById<Button>(Resource.Id.negate_button);
            _exponentButton = view.FindViewById<Button>(Resource.Id.exponent_button);
            _decimalPointButton = view.FindViewById<Button>(Resource.Id.decimal_point_button);
            _equalsButton = view.FindViewById<Button>(Resource.Id.equals_button);
            _deleteButton = view.FindViewById<Button>(Resource.Id.delete_button);
            _switchConversionButton = view.FindViewById<Button>(Resource.Id.switch_conversion_button);
            _favouritesButton = view.FindViewById<Button>(Resource.Id.favourites_button);
            _memoryButton = view.FindViewById<Button>(Resource.Id.memory_button);
            _clearButton = view.FindViewById<Button>(Resource.Id.clear_button);
            _contentButtons = view.FindViewById<View>(Resource.Id.content_buttons);
            _numberButtons = view.FindViewById<View>(Resource.Id.number_buttons);
            _displayTextView = view.FindViewById<DisplayTextView>(Resource.Id.display_text_view);
            _convertedDisplayTextView = view.FindViewById<DisplayTextView>(Resource.Id.converted_display_text_view);
            _convertFromTextView = view.FindViewById<TextView>(Resource.Id.convert_from_text_view);
            _convertToTextView = view.FindViewById<TextView>(Resource.Id.convert_to_text_view);
            _convertFromButton = view.FindViewById<View>(Resource.Id.convert_from_button);
            _convertToButton = view.FindViewById<View>(Resource.Id.convert_to_button);
            _expressionTextView = view.FindViewById<TextView>(Resource.Id.expression_text_view);
            _commandBar = view.FindViewById<CommandBar>(Resource.Id.command_bar);

            // The exponent key label is built from HTML so it renders as ×10 with a small
            // superscript n, which plain Text could not show.
            _exponentButton.TextFormatted = Android.Text.Html.FromHtml("×10<sup><small>n</small></sup>");

            // Binding runs after all lookups and before the view is returned.
            BindToViewModel(view);

            return view;
        }

        private void BindToViewModel(View view)
        {
            // The orchestrator comes from the shared container rather than being constructed here,
            // yet this fragment still disposes it in OnDestroyView.
            _orchestrator = Singleton.Current.Resolve<UnitsCalculatorOrchestrator>();
            var viewModel = _orchestrator.ViewModel;
        
            // The decimal key label is taken from the view model rather than the layout, so the
            // key shows the separator the view model reports.
            _decimalPointButton.Text = viewModel.DecimalSeparator;

            // One property stream is shared by every pipeline below; each projects a single
            // property through SelectDistinct.
            var viewModelPropertyChanged = viewModel.ObserveProperties();

            _subscriptions = new CompositeDisposable(
                ShortcutsDialog.BindTo(Context, viewModel.ShortcutsViewModel),
                viewModelPropertyChanged
                    .SelectDistinct(vm => vm.Expression)
                    .Subscribe(expression => _expressionTextView.Text = expression),
                viewModelPropertyChanged
                    .SelectDistinct(vm => vm.VisibleContent)
                    .Subscribe(content =>
                    {
                        // These selected states mark which panel toggle is active. Both are false
                        // for Default and Units.
                        _memoryButton.Selected = content == Content.Memory;
                        _favouritesButton.Selected = content == Content.Favourites;

                        // Each panel helper gets its own flag, so only the selected panel is shown
                        // and the others are hidden, or left uninflated if they never were.
                        ShowMemory(content == Content.Memory, view, viewModel.MemoryViewModel);
                        ShowFavourites(content == Content.Favourites, view, viewModel.FavouriteUnitConversionsViewModel);
                        ShowUnits(content == Content.Units, view, viewModel.GroupedUnitsViewModel);

                        // The operator and number keys appear only in Default content. The panels
                        // take their place otherwise.
                        _negateButton.SetVisibility(content == Content.Default);
                        _exponentButton.SetVisibility(content == Content.Default);
                        _divideButton.SetVisibility(content == Content.Default);
                        _multiplyButton.SetVisibility(content == Content.Default);
                        _numberButtons.SetVisibility(content == Content.Default);
                        _subtractButton.SetVisibility(content == Content.Default);
                        _addButton.SetVisibility(content == Content.Default);
                        _equalsButton.SetVisibility(content == Content.Default);

                        // The content buttons stay visible for Default, Favourites and Memory. They
                        // are hidden only when the units panel is showing.
                        _contentButtons.SetVisibility(new[] { Content.Default, Content.Favourites, Content.Memory }.Contains(content));
                    }),
                viewModelPropertyChanged
                    .SelectDistinct(vm => vm.ConvertFromName)
                    .Subscribe(name => _convertFromTextView.Text = name),
                viewModelPropertyChanged
                    .SelectDistinct(vm => vm.ConvertToName)
                    .Subscribe(name => _convertToTextView.Text = name),
                viewModelPropertyChanged
                    .SelectDistinct(vm => vm.IsConvertFromHighlighted)
                    .Subscribe(highlighted => _convertFromTextView.Selected = highlighted),
                viewModelPropertyChanged
                    .SelectDistinct(vm => vm.IsConvertToHighlighted)
                    .Subscribe(highlighted => _convertToTextView.Selected = highlighted),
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
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Clear.ToString())),
                _equalsButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Equals.ToString())),
                _addButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Core.Operator.Add.ToString())),
                _subtractButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Core.Operator.Subtract.ToString())),
                _multiplyButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Core.Operator.Multiply.ToString())),
                _divideButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Core.Operator.Divide.ToString())),
                _exponentButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Exponent.ToString())),
                _negateButton.ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.Negate.ToString())),
                _memoryButton.ObserveClick()
                    .Subscribe(_ => viewModel.ChangeVisibleContentCommand.Execute(Content.Memory.ToString())),
                _favouritesButton.ObserveClick()
                    .Subscribe(_ => viewModel.ChangeVisibleContentCommand.Execute(Content.Favourites.ToString())),
                _convertFromButton.ObserveLongClick()
                    .Subscribe(_ => _displayTextView.OpenContextMenu()),
                _convertToButton.ObserveLongClick()
                    .Subscribe(_ => _convertedDisplayTextView.OpenContextMenu()),
                _convertFromButton.ObserveClick()
                    .Subscribe(_ => viewModel.ConvertFromCommand.Execute(parameter: null)),
                _convertToButton.ObserveClick()
                    .Subscribe(_ => viewModel.ConvertToCommand.Execute(parameter: null)),
                _switchConversionButton.ObserveClick()
                    .Subscribe(_ =>
                    {
                        // The command runs before the animation, so the names are already swapped
                        // when the buttons slide from their offset positions back into place.
                        viewModel.SwitchConversionCommand.Execute(parameter: null);
                        PlaySwitchConversionAnimation();
                    })
            );

            // These BindTo calls and the subscriptions above are all in place before Load, so
            // anything Load changes reaches the views.
            _displayTextView.BindTo(viewModel.DisplayViewModel);
            _convertedDisplayTextView.BindTo(viewModel.ConvertedDisplayViewModel);
            _commandBar.BindTo(viewModel.CommandBarViewModel);
            // Load is called last; moving it before the bindings could mean its changes are raised
            // before anything listens.
            viewModel.Load();
        }

        /// <summary>
        /// Unlike the other two panels, units replays an opening animation every time it is shown,
        /// not only on first inflation.
        /// </summary>
        private void ShowUnits(bool show, View view, GroupedUnitsViewModel unitsViewModel)
        {
            if (show)
            {
                // Inflation is a no-op after the first call, so repeated shows only re-run
                // OpenUnitsView.
                InflateUnitsView(view, unitsViewModel);
                OpenUnitsView();
            }
            else
            {
                // Null-conditional because the units panel may never have been inflated when the
                // content first changes.
                _unitsView?.SetVisibility(visible: false);
            }
        }

        /// <summary>
        /// Inflates on first show, then sets visibility from the same flag; if the panel was never
        /// inflated and show is false, nothing happens.
        /// </summary>
        private void ShowFavourites(bool show, View view, FavouriteUnitConversionsViewModel favouritesViewModel)
        {
            if (show)
                InflateFavouritesView(view, favouritesViewModel);

            // SetVisibility here takes a bool, so one call covers both showing and hiding.
            _favouriteUnitConversionsListView?.SetVisibility(show);
        }

        /// <summary>
        /// Same pattern as ShowFavourites, for the memory list.
        /// </summary>
        private void ShowMemory(bool show, View view, MemoryViewModel viewModel)
        {
            if (show)
                InflateMemoryView(view, viewModel);

            _memoryListView?.SetVisibility(show);
        }

        /// <summary>
        /// The field check is the only guard against inflating twice. After Inflate the ViewStub is
        /// replaced in the hierarchy, so a second lookup of the stub would return null.
        /// </summary>
        private void InflateUnitsView(View view, GroupedUnitsViewModel unitsViewModel)
        {
            if (_unitsView != null)
                return;

            // The using block disposes only the managed stub wrapper after inflation; the inflated
            // content stays in the view tree.
            using (var viewStub = view.FindViewById<ViewStub>(Resource.Id.units_stub))
                viewStub.Inflate();

            // The list is found by its own id in the freshly inflated content, then bound once;
            // BindTo also receives the fragment's LayoutInflater.
            _unitsView = view.FindViewById<UnitsExpandableListView>(Resource.Id.units_list_view);
            _unitsView.BindTo(unitsViewModel, LayoutInflater);
        }

        private void InflateFavouritesView(View view, FavouriteUnitConversionsViewModel favouritesViewModel)
        {
            if (_favouriteUnitConversionsListView != null)
                return;

            using (var viewStub = view.FindViewById<ViewStub>(Resource.Id.favourite_unit_conversions_stub))
                viewStub.Inflate();

            // Bound once here; later shows only toggle visibility, so the binding persists until
            // OnDestroyView.
            _favouriteUnitConversionsListView = view.FindViewById<FavouriteUnitConversionsListView>(Resource.Id.favourite_unit_conversions_list_view);
            _favouriteUnitConversionsListView.BindTo(favouritesViewModel);
        }

        private void InflateMemoryView(View view, MemoryViewModel viewModel)
        {
            if (_memoryListView != null)
                return;

            using (var viewStub = view.FindViewById<ViewStub>(Resource.Id.memory_stub))
                viewStub.Inflate();

            // Bound once, like the favourites list.
            _memoryListView = view.FindViewById<MemoryListView>(Resource.Id.memory_list_view);
            _memoryListView.BindTo(viewModel);
        }

        /// <summary>
        /// Called right after SwitchConversionCommand; picks the vertical or horizontal variant
        /// from the is_landscape boolean resource.
        /// </summary>
        private void PlaySwitchConversionAnimation()
        {
            if (Resources.GetBoolean(Resource.Boolean.is_landscape))
                PlayPortraitSwitchConversionAnimation();
            else
                PlayLandscapeSwitchConversionAnimation();
        }

        /// <summary>
        /// Offsets the two conversion buttons vertically in opposite directions, then animates
        /// their translation back to zero so they appear to trade places.
        /// </summary>
        private void PlayPortraitSwitchConversionAnimation()
        {
            // SetY changes the translation, so with a height of 48 px the from button starts 48 px
            // lower and the to button 48 px higher than where they rest.
            _convertFromButton.SetY(_convertFromButton.GetY() + _convertFromButton.Height);
            _convertToButton.SetY(_convertToButton.GetY() - _convertToButton.Height);

            // A ViewPropertyAnimator starts on its own without an explicit Start, animating from
            // the offset set above back to the layout position.
            _convertFromButton.Animate()
                .TranslationY(0)
                .SetInterpolator(new AccelerateDecelerateInterpolator())
                .SetDuration(SwitchConversionAnimationDurationInMilliseconds);

            _convertToButton.Animate()
                .TranslationY(0)
                .SetInterpolator(new AccelerateDecelerateInterpolator())
                .SetDuration(SwitchConversionAnimationDurationInMilliseconds);
        }

        /// <summary>
        /// Horizontal counterpart of the vertical swap, using each button's width instead of its
        /// height.
        /// </summary>
        private void PlayLandscapeSwitchConversionAnimation()
        {
            // With a width of 120 px the from button starts 120 px to the right and the to button
            // 120 px to the left, then both slide back over 150 ms.
            _convertFromButton.SetX(_convertFromButton.GetX() + _convertFromButton.Width);
            _convertToButton.SetX(_convertToButton.GetX() - _convertToButton.Width);

            _convertFromButton.Animate()
                .TranslationX(0)
                .SetInterpolator(new AccelerateDecelerateInterpolator())
                .SetDuration(SwitchConversionAnimationDurationInMilliseconds);

            _convertToButton.Animate()
                .TranslationX(0)
                .SetInterpolator(new AccelerateDecelerateInterpolator())
                .SetDuration(SwitchConversionAnimationDurationInMilliseconds);
        }

        /// <summary>
        /// Assumes InflateUnitsView has already run, since _unitsView is dereferenced without a
        /// null check.
        /// </summary>
        private void OpenUnitsView()
        {
            // The panel is made visible before the offset and fade are set, so it is drawn from
            // its transparent starting state.
            _unitsView.SetVisibility(visible: true);

            // If the panel rests at Y = 300, it starts at 350 with alpha 0 and moves to 300 while
            // fading in to alpha 1 over 200 ms.
            _unitsView.SetY(_unitsView.GetY() + OpenUnitsAnimationOffset);
            _unitsView.Alpha = 0;

            _unitsView.Animate()
                .TranslationY(0)
                .Alpha(1)
                .SetDuration(OpenUnitsAnimationDurationInMilliseconds);
        }

        /// <summary>
        /// Releases everything OnCreateView created so a later OnCreateView starts from a fresh
        /// layout.
        /// </summary>
        public override void OnDestroyView()
        {
            // Subscriptions are disposed first so no click or property handler can run against the
            // orchestrator or views being disposed below.
            _subscriptions?.Dispose();
            // The orchestrator is disposed here even though it came from the container, so the
            // next BindToViewModel resolves it again.
            _orchestrator?.Dispose();
            _addButton?.Dispose();
            _clearButton?.Dispose();
            _commandBar?.Dispose();
            _contentButtons?.Dispose();
            _convertedDisplayTextView?.Dispose();
            _convertFromButton?.Dispose();
            _convertFromTextView?.Dispose();
            _convertToButton?.Dispose();
            _convertToTextView?.Dispose();
            _decimalPointButton?.Dispose();
            _deleteButton?.Dispose();
            _displayTextView?.Dispose();
            _divideButton?.Dispose();
            _eightButton?.Dispose();
            _equalsButton?.Dispose();
            _exponentButton?.Dispose();
            _expressionTextView?.Dispose();
            _favouritesButton?.Dispose();
            _favouriteUnitConversionsListView?.Dispose();
            // The lazy panels are nulled because their null checks decide inflation; a stale
            // reference would make the next view skip inflating its stubs.
            _favouriteUnitConversionsListView = null;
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
            _sevenButton?.Dispose();
            _sixButton?.Dispose();
            _subtractButton?.Dispose();
            _switchConversionButton?.Dispose();
            _threeButton?.Dispose();
            _twoButton?.Dispose();
            // The units panel follows the same dispose-then-null rule as the favourites and memory
            // lists.
            _unitsView?.Dispose();
            _unitsView = null;
            _zeroButton?.Dispose();

            // The base call comes last, after every managed wrapper has been released.
            base.OnDestroyView();
        }
    }
}
