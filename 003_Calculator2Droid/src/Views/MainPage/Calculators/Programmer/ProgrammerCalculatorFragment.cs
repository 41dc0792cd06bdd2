/*
 * Drives the Android programmer-calculator screen: it inflates a layout, looks up each button,
 * display and label, and wires them to the view model that a resolved
 * ProgrammerCalculatorOrchestrator exposes. Clicks go one way, into view-model commands as enum
 * names turned into strings. Property changes come back the other way, through filtered observable
 * streams that set texts, selection, visibility and enabled states. Four side panels (functions,
 * ASCII, bits, memory) start as view stubs and are inflated the first time they are shown.
 * OnDestroyView undoes all of this by disposing the subscriptions, the orchestrator and the view
 * wrappers, and it clears the panel fields so a recreated view inflates fresh panels.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Calculator2.Common;
using Calculator2.Core;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Droid.Views.MainPage.Calculators.Memory;
using Calculator2.Droid.Views.MainPage.Calculators.Programmer.Ascii;
using Calculator2.Droid.Views.MainPage.Calculators.Programmer.Bits;
using Calculator2.Droid.Views.MainPage.Calculators.Programmer.Functions;
using Calculator2.Droid.Views.MainPage.Calculators.Shortcuts;
using Calculator2.Views.MainPage.Calculators;
using Calculator2.Views.MainPage.Calculators.Memory;
using Calculator2.Views.MainPage.Calculators.Programmer;
using Calculator2.Views.MainPage.Calculators.Programmer.Ascii;
using DialogFragment = AndroidX.Fragment.App.DialogFragment;
using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentManager = AndroidX.Fragment.App.FragmentManager;
namespace Calculator2.Droid.Views.MainPage.Calculators.Programmer
{
    /// <summary>
    /// Fragment for the programmer calculator. It implements IMemoryFragmentParent by handing out
    /// the memory and statistics view models of the orchestrator it resolves in BindToViewModel.
    /// </summary>
    internal sealed class ProgrammerCalculatorFragment : Fragment, IMemoryFragmentParent
    {
        /// <summary>
        /// Each widget field is assigned in OnCreateView from the inflated layout and disposed in
        /// OnDestroyView. The lambdas in BindToViewModel read these fields, so they must be set
        /// before binding starts.
        /// </summary>
        private Button _addButton;
        private Button _andButton;
        private Button _asciiButton;
        /// <summary>
        /// Like _bitsView, _functionsView and _memoryView, this stays null until its panel is first
        /// shown. It is reset to null in OnDestroyView, so the next view creation inflates a new
        /// panel.
        /// </summary>
        private AsciiView _asciiView;
        private View _binaryDisplayButton;
        private DisplayTextView _binaryDisplayTextView;
        private TextView _binaryLabelTextView;
        private Button _bitsButton;
        private BitsView _bitsView;
        private Button _clearButton;
        private Button _closeBracketButton;
        private CommandBar _commandBar;
        private View _decimalDisplayButton;
        private DisplayTextView _decimalDisplayTextView;
        private TextView _decimalLabelTextView;
        private Button _deleteButton;
        private Button _divideButton;
        private Button _equalsButton;
        private TextView _expressionTextView;
        private Button _functionsButton;
        private ProgrammerFunctionsView _functionsView;
        private Button _hexadecimalAButton;
        private Button _hexadecimalBButton;
        private Button _hexadecimalCButton;
        private Button _hexadecimalDButton;
        private View _hexadecimalDisplayButton;
        private DisplayTextView _hexadecimalDisplayTextView;
        private Button _hexadecimalEButton;
        private Button _hexadecimalEightButton;
        private Button _hexadecimalFButton;
        private Button _hexadecimalFiveButton;
        private Button _hexadecimalFourButton;
        private TextView _hexadecimalLabelTextView;
        private Button _hexadecimalNineButton;
        private Button _hexadecimalOneButton;
        private Button _hexadecimalSevenButton;
        private Button _hexadecimalSixButton;
        private Button _hexadecimalThreeButton;
        private Button _hexadecimalTwoButton;
        private Button _hexadecimalZeroButton;
        private Button _memoryButton;
        private MemoryWithStatisticsView _memoryView;
        private Button _multiplyButton;
        private Button _negateButton;
        private Button _notButton;
        /// <summary>
        /// Container for the whole number pad, shown or hidden as a single unit when a side panel
        /// opens or closes.
        /// </summary>
        private View _numberButtons;
        private View _octalDisplayButton;
        private DisplayTextView _octalDisplayTextView;
        private TextView _octalLabelTextView;
        private Button _openBracketButton;
        private Button _orButton;
        /// <summary>
        /// Resolved from Singleton.Current in BindToViewModel and disposed in OnDestroyView. It is
        /// the sole source of the view model this fragment binds to.
        /// </summary>
        private ProgrammerCalculatorOrchestrator _orchestrator;
        /// <summary>
        /// Holds every subscription made in BindToViewModel, so one Dispose call detaches all
        /// handlers.
        /// </summary>
        private IDisposable _subscriptions;
        private Button _subtractButton;
        private Button _xorButton;

        /// <summary>
        /// The null-conditional chain yields null before BindToViewModel has run, or when the
        /// orchestrator or its ViewModel is null.
        /// </summary>
        public MemoryViewModel MemoryViewModel => _orchestrator?.ViewModel?.MemoryViewModel;

        /// <summary>
        /// Follows the same null rules as MemoryViewModel. Both come from one orchestrator's
        /// ViewModel.
        /// </summary>
        public StatisticsViewModel StatisticsViewModel => _orchestrator?.ViewModel?.StatisticsViewModel;

        /// <summary>
        /// Inflates the layout and fills every widget field first, then binds. Binding must come
        /// last because the subscriptions and BindTo calls read those fields as soon as they run.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment framework adds the returned view to the
            // container itself. Attaching it here as well would add it twice.
            var view = inflater.Inflate(Resource.Layout.fragment_programmer_calculator, container, attachToRoot: false);
            _deleteButton = view.FindViewById<Button>(Resource.Id.deleteButton);
            _hexadecimalZeroButton = view.FindViewById<Button>(Resource.Id.hexadecimalZeroButton);
            _hexadecimalOneButton = view.FindViewById<Button>(Resource.Id.hexadecimalOneButton);
            _hexadecimalTwoButton = view.FindViewById<Button>(Resource.Id.hexadecimalTwoButton);
            _hexadecimalThreeButton = view.FindViewById<Button>(Resource.Id.hexadecimalThreeButton);
            _hexadecimalFourButton = view.FindViewById<Button>(Resource.Id.hexadecimalFourButton);
            _hexadecimalFiveButton = view.FindViewById<Button>(Resource.Id.hexadecimalFiveButton);
            _hexadecimalSixButton = view.FindViewById<Button>(Resource.Id.hexadecimalSixButton);
            _hexadecimalSevenButton = view.FindViewById<Button>(Resource.Id.hexadecimalSevenButton);
            _hexadecimalEightButton = view.FindViewById<Button>(Resource.Id.hexadecimalEightButton);
            _hexadecimalNineButton = view.FindViewById<Button>(Resource.Id.hexadecimalNineButton);
            _hexadecimalAButton = view.FindViewById<Button>(Resource.Id.hexadecimalAButton);
            _hexadecimalBButton = view.FindViewById<Button>(Resource.Id.hexadecimalBButton);
            _hexadecimalCButton = view.FindViewById<Button>(Resource.Id.hexadecimalCButton);
            _hexadecimalDButton = view.FindViewById<Button>(Resource.Id.hexadecimalDButton);
            _hexadecimalEButton = view.FindViewById<Button>(Resource.Id.hexadecimalEButton);
            _hexadecimalFButton = view.FindViewById<Button>(Resource.Id.hexadecimalFButton);
            _openBracketButton = view.FindViewById<Button>(Resource.Id.openBracketButton);
            _closeBracketButton = view.FindViewById<Button>(Resource.Id.closeBracketButton);
            _negateButton = view.FindViewById<Button>(Resource.Id.negateButton);
            _addButton = view.FindViewById<Button>(Resource.Id.addButton);
            _subtractButton = view.FindViewById<Button>(Resource.Id.subtractButton);
            _multiplyButton = view.FindViewById<Button>(Resource.Id.multiplyButton);
            _divideButton = view.FindViewById<Button>(Resource.Id.divideButton);
            _andButton = view.FindViewById<Button>(Resource.Id.andButton);
            _orButton = view.FindViewById<Button>(Resource.Id.orButton);
            _xorButton = view.FindViewById<Button>(Resource.Id.xorButton);
            _notButton = view.FindViewById<Button>(Resource.Id.notButton);
            _equalsButton = view.FindViewById<Button>(Resource.Id.equalsButton);
            _functionsButton = view.FindViewById<Button>(Resource.Id.functionsButton);
            _asciiButton = view.FindViewById<Button>(Resource.Id.asciiButton);
            _bitsButton = view.FindViewById<Button>(Resource.Id.bitsButton);
            _memoryButton = view.FindViewById<Button>(Resource.Id.memoryButton);
            _clearButton = view.FindViewById<Button>(Resource.Id.clearButton);
            _decimalDisplayTextView = view.FindViewById<DisplayTextView>(Resource.Id.decimalDisplayTextView);
            _hexadecimalDisplayTextView = view.FindViewById<DisplayTextView>(Resource.Id.hexadecimalDisplayTextView);
            _octalDisplayTextView = view.FindViewById<DisplayTextView>(Resource.Id.octalDisplayTextView);
            _binaryDisplayTextView = view.FindViewById<DisplayTextView>(Resource.Id.binaryDisplayTextView);
            _decimalLabelTextView = view.FindViewById<TextView>(Resource.Id.decimalLabelTextView);
            _hexadecimalLabelTextView = view.FindViewById<TextView>(Resource.Id.hexadecimalLabelTextView);
            _octalLabelTextView = view.FindViewById<TextView>(Resource.Id.octalLabelTextView);
            _binaryLabelTextView = view.FindViewById<TextView>(Resource.Id.binaryLabelTextView);
            _expressionTextView = view.FindViewById<TextView>(Resource.Id.expressionTextView);
            _decimalDisplayButton = view.FindViewById<View>(Resource.Id.decimalDisplayButton);
            _hexadecimalDisplayButton = view.FindViewById<View>(Resource.Id.hexadecimalDisplayButton);
            _octalDisplayButton = view.FindViewById<View>(Resource.Id.octalDisplayButton);
            _binaryDisplayButton = view.FindViewById<View>(Resource.Id.binaryDisplayButton);
            _numberButtons = view.FindViewById<View>(Resource.Id.numberButtons);
            // The command bar is bound later to CommandBarViewModel, like the four display text
            // views.
            _commandBar = view.FindViewById<CommandBar>(Resource.Id.commandBar);

            // Receives the root view and the inflater so the lazy panel inflation, which runs
            // later inside a subscription, can reach the stubs and the ASCII view's inflater.
            BindToViewModel(view, inflater);

            return view;
        }

        /// <summary>
        /// Resolves the orchestrator and subscribes to view-model properties and widget clicks, all
        /// in one CompositeDisposable. It then binds the displays and the command bar, and calls
        /// Load last. Digit, operator, bracket, negate, not, clear and equals clicks all go to
        /// CalculatorActionCommand as the matching enum name's string. The panel buttons go to
        /// ChangeVisibleContentCommand, and the four display rows go to SwitchNumberBaseCommand. A
        /// long click on delete sends Clear instead of Backspace. A long click on a display row
        /// opens that row's context menu.
        /// </summary>
        private void BindToViewModel(View view, LayoutInflater inflater)
        {
            // A new resolve happens on each view creation, because OnDestroyView disposes the
            // previous orchestrator.
            _orchestrator = Singleton.Current.Resolve<ProgrammerCalculatorOrchestrator>();

            var viewModel = _orchestrator.ViewModel;

            // One property stream is shared by the handlers below. SelectDistinct passes a value
            // on only when it differs from the last one, so the text, selection and visibility
            // setters run only on real changes.
            var viewModelProperties = viewModel.ObserveProperties();

            // The shortcuts dialog binding sits in the same composite, so it is torn down together
            // with the click and property subscriptions.
            _subscriptions = new CompositeDisposable
            {
                ShortcutsDialog.BindTo(Context, viewModel.ShortcutsViewModel),
                viewModelProperties
                    .SelectDistinct(vm => vm.Expression)
                    .Subscribe(expression => _expressionTextView.Text = expression),

                viewModelProperties
                    .SelectDistinct(vm => vm.EqualsButtonContent)
                    .Subscribe(content => _equalsButton.Text = content),

                viewModelProperties
                    .SelectDistinct(vm => vm.VisibleContent)
                    .Subscribe(content =>
                    {
                        // Only the button for the open panel is marked selected. When content is
                        // Default, every panel button is deselected.
                        _functionsButton.Selected = content == Content.Functions;
                        _asciiButton.Selected = content == Content.ASCII;
                        _bitsButton.Selected = content == Content.Bits;
                        _memoryButton.Selected = content == Content.Memory;
                        // Each Show call inflates its panel only when that panel becomes the
                        // visible content. Otherwise it just hides the panel if it was ever
                        // inflated. Opening Bits while Functions is open therefore shows Bits and
                        // hides Functions in the same pass.
                        ShowFunctions(content == Content.Functions, view, viewModel.FunctionsViewModel);
                        ShowAsciiView(content == Content.ASCII, view, inflater, viewModel.AsciiViewModel);
                        ShowBitsView(content == Content.Bits, view, viewModel.BitsViewModel);
                        ShowMemory(content == Content.Memory, view, viewModel);
                        // While any panel is open, the operators, equals and the whole number pad
                        // are hidden, presumably to give the panel their space. They return only
                        // when content is Default.
                        _andButton.SetVisibility(content == Content.Default);
                        _orButton.SetVisibility(content == Content.Default);
                        _xorButton.SetVisibility(content == Content.Default);
                        _notButton.SetVisibility(content == Content.Default);
                        _divideButton.SetVisibility(content == Content.Default);
                        _multiplyButton.SetVisibility(content == Content.Default);
                        _subtractButton.SetVisibility(content == Content.Default);
                        _addButton.SetVisibility(content == Content.Default);
                        _equalsButton.SetVisibility(content == Content.Default);
                        _numberButtons.SetVisibility(content == Content.Default);
                    }),

                viewModelProperties
                    .SelectDistinct(vm => vm.NumberBase)
                    .Subscribe(numberBase =>
                    {
                        // Exactly one base label is marked selected, matching the current
                        // NumberBase, so the active base stands out.
                        _decimalLabelTextView.Selected = numberBase == NumberBase.Decimal;
                        _hexadecimalLabelTextView.Selected = numberBase == NumberBase.Hexadecimal;
                        _octalLabelTextView.Selected = numberBase == NumberBase.Octal;
                        _binaryLabelTextView.Selected = numberBase == NumberBase.Binary;
                        // The digit keys are enabled by which digits the base allows. Zero and One
                        // are never touched here and stay enabled in every base. For Binary, this
                        // array does not contain the base, so keys 2 to 7 are disabled and only 0
                        // and 1 remain usable.
                        var twoToSevenNumberBases = new[]
                        {
                            NumberBase.Hexadecimal,
                            NumberBase.Decimal,
                            NumberBase.Octal
                        };
                        _hexadecimalTwoButton.Enabled = twoToSevenNumberBases.Contains(numberBase);
                        _hexadecimalThreeButton.Enabled = twoToSevenNumberBases.Contains(numberBase);
                        _hexadecimalFourButton.Enabled = twoToSevenNumberBases.Contains(numberBase);
                        _hexadecimalFiveButton.Enabled = twoToSevenNumberBases.Contains(numberBase);
                        _hexadecimalSixButton.Enabled = twoToSevenNumberBases.Contains(numberBase);
                        _hexadecimalSevenButton.Enabled = twoToSevenNumberBases.Contains(numberBase);
                        // Eight and Nine are valid only in bases of ten or more. For Octal, 2 to 7
                        // stay enabled while 8 and 9 turn off.
                        var eightAndNineNumberBases = new[] { NumberBase.Hexadecimal, NumberBase.Decimal };
                        _hexadecimalEightButton.Enabled = eightAndNineNumberBases.Contains(numberBase);
                        _hexadecimalNineButton.Enabled = eightAndNineNumberBases.Contains(numberBase);
                        // Only Hexadecimal enables A to F. With Decimal, keys 0 to 9 are on and A
                        // to F are off.
                        _hexadecimalAButton.Enabled = numberBase == NumberBase.Hexadecimal;
                        _hexadecimalBButton.Enabled = numberBase == NumberBase.Hexadecimal;
                        _hexadecimalCButton.Enabled = numberBase == NumberBase.Hexadecimal;
                        _hexadecimalDButton.Enabled = numberBase == NumberBase.Hexadecimal;
                        _hexadecimalEButton.Enabled = numberBase == NumberBase.Hexadecimal;
                        _hexadecimalFButton.Enabled = numberBase == NumberBase.Hexadecimal;
                    }),

                _functionsButton
                    .ObserveClick()
                    .Subscribe(_ =>
                        viewModel.ChangeVisibleContentCommand.Execute(Content.Functions.ToString())),

                _asciiButton
                    .ObserveClick()
                    .Subscribe(_ =>
                        viewModel.ChangeVisibleContentCommand.Execute(Content.ASCII.ToString())),

                _bitsButton
                    .ObserveClick()
                    .Subscribe(_ =>
                        viewModel.ChangeVisibleContentCommand.Execute(Content.Bits.ToString())),

                _memoryButton
                    .ObserveClick()
                    .Subscribe(_ =>
                        viewModel.ChangeVisibleContentCommand.Execute(Content.Memory.ToString())),

                _clearButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Clear.ToString())),

                _andButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.And.ToString())),

                _orButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Or.ToString())),

                _xorButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Xor.ToString())),

                _notButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.Not.ToString())),

                _divideButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Divide.ToString())),

                _multiplyButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Multiply.ToString())),

                _subtractButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Subtract.ToString())),

                _addButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Add.ToString())),

                _hexadecimalZeroButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Zero.ToString())),

                _hexadecimalOneButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.One.ToString())),

                _hexadecimalTwoButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Two.ToString())),

                _hexadecimalThreeButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Three.ToString())),

                _hexadecimalFourButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Four.ToString())),

                _hexadecimalFiveButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Five.ToString())),

                _hexadecimalSixButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Six.ToString())),

                _hexadecimalSevenButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Seven.ToString())),

                _hexadecimalEightButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Eight.ToString())),

                _hexadecimalNineButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Nine.ToString())),

                _hexadecimalAButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.A.ToString())),

                _hexadecimalBButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.B.ToString())),

                _hexadecimalCButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.C.ToString())),

                _hexadecimalDButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.D.ToString())),

                _hexadecimalEButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.E.ToString())),

                _hexadecimalFButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.F.ToString())),

                _openBracketButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.OpenBracket.ToString())),

                _closeBracketButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.CloseBracket.ToString())),

                _negateButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.Negate.ToString())),

                _deleteButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Backspace.ToString())),

                _deleteButton
                    .ObserveLongClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Clear.ToString())),

                _equalsButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Equals.ToString())),

                _decimalDisplayButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.SwitchNumberBaseCommand.Execute(NumberBase.Decimal.ToString())),

                _hexadecimalDisplayButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.SwitchNumberBaseCommand.Execute(NumberBase.Hexadecimal.ToString())),

                _octalDisplayButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.SwitchNumberBaseCommand.Execute(NumberBase.Octal.ToString())),

                _binaryDisplayButton
                    .ObserveClick()
                    .Subscribe(_ => viewModel.SwitchNumberBaseCommand.Execute(NumberBase.Binary.ToString())),

                _decimalDisplayButton
                    .ObserveLongClick()
                    .Subscribe(_ => _decimalDisplayTextView.OpenContextMenu()),

                _hexadecimalDisplayButton
                    .ObserveLongClick()
                    .Subscribe(_ => _hexadecimalDisplayTextView.OpenContextMenu()),

                _octalDisplayButton
                    .ObserveLongClick()
                    .Subscribe(_ => _octalDisplayTextView.OpenContextMenu()),

                _binaryDisplayButton
                    .ObserveLongClick()
                    .Subscribe(_ => _binaryDisplayTextView.OpenContextMenu())
            };

            // Bind with view

            _decimalDisplayTextView.BindTo(viewModel.DisplayViewModel);
            // Each base display binds to its own display view model. The decimal view uses the
            // general DisplayViewModel rather than a decimal-specific one.
            _hexadecimalDisplayTextView.BindTo(viewModel.HexadecimalDisplayViewModel);
            _octalDisplayTextView.BindTo(viewModel.OctalDisplayViewModel);
            _binaryDisplayTextView.BindTo(viewModel.BinaryDisplayViewModel);
            // The command bar is bound after the subscriptions, with the other BindTo calls.
            _commandBar.BindTo(viewModel.CommandBarViewModel);

            // Called only after every subscription and binding is in place, so the views are wired
            // before the view model loads its state.
            viewModel.Load();
        }

        /// <summary>
        /// With show true, the panel is inflated if needed and then made visible. With show false,
        /// it is only hidden, and a panel never opened stays uninflated because of the
        /// null-conditional.
        /// </summary>
        private void ShowFunctions(bool show, View view, Calculator2.Views.MainPage.Calculators.Functions.FunctionsViewModel functionsViewModel)
        {
            if (show) InflateFunctionsView(view, functionsViewModel);
            // _functionsView is null when the panel was never shown. In that case the
            // null-conditional skips the call and nothing is inflated just to hide it.
            _functionsView?.SetVisibility(show);
        }

        /// <summary>
        /// Works like ShowFunctions, but also passes on the inflater, which the ASCII panel needs
        /// when it is first created.
        /// </summary>
        private void ShowAsciiView(bool show, View view, LayoutInflater inflater, AsciiViewModel asciiViewModel)
        {
            if (show) InflateAsciiView(view, inflater, asciiViewModel);
            _asciiView?.SetVisibility(show);
        }

        /// <summary>
        /// Works like ShowFunctions for the bits panel. It inflates on the first show and only
        /// toggles visibility afterwards.
        /// </summary>
        private void ShowBitsView(bool show, View view, BitsViewModel bitsViewModel)
        {
            if (show) InflateBitsView(view, bitsViewModel);
            _bitsView?.SetVisibility(show);
        }

        /// <summary>
        /// Works like ShowFunctions, but hands the whole calculator view model to the memory panel
        /// rather than one sub-view-model.
        /// </summary>
        private void ShowMemory(bool show, View view, CalculatorViewModel viewModel)
        {
            if (show) InflateMemoryView(view, viewModel);
            _memoryView?.SetVisibility(show);
        }

        /// <summary>
        /// The early return makes inflation happen once per view. A ViewStub removes itself from
        /// the hierarchy when inflated, so a second lookup of the stub would find nothing.
        /// </summary>
        private void InflateFunctionsView(View view, Calculator2.Views.MainPage.Calculators.Functions.FunctionsViewModel functionsViewModel)
        {
            if (_functionsView != null) return;

            // The using block disposes only the managed wrapper of the stub once it has inflated
            // its layout.
            using (var functionsStub = view.FindViewById<ViewStub>(Resource.Id.programmerFunctionsStub))
                functionsStub.Inflate();
            // The inflated panel is found by its own id, not the stub's id, and then bound to the
            // functions view model.
            _functionsView = view.FindViewById<ProgrammerFunctionsView>(Resource.Id.programmerFunctionsView);
            _functionsView.BindTo(functionsViewModel);
        }

        /// <summary>
        /// Uses the same once-only guard as the functions panel. It also gives the ASCII view the
        /// fragment's inflater before binding it.
        /// </summary>
        private void InflateAsciiView(View view, LayoutInflater inflater, AsciiViewModel asciiViewModel)
        {
            if (_asciiView != null) return;

            using (var asciiStub = view.FindViewById<ViewStub>(Resource.Id.asciiStub))
                asciiStub.Inflate();
            _asciiView = view.FindViewById<AsciiView>(Resource.Id.asciiView);
            // The inflater is supplied before BindTo, so it is already available when the view is
            // bound.
            _asciiView.SetLayoutInflater(inflater);
            _asciiView.BindTo(asciiViewModel);
        }

        /// <summary>
        /// Uses the same once-only stub inflation as the other panels and binds the result to the
        /// bits view model.
        /// </summary>
        private void InflateBitsView(View view, BitsViewModel bitsViewModel)
        {
            if (_bitsView != null) return;

            using (var bitsStub = view.FindViewById<ViewStub>(Resource.Id.programmerBitsStub))
                bitsStub.Inflate();
            _bitsView = view.FindViewById<BitsView>(Resource.Id.programmerBitsView);
            _bitsView.BindTo(bitsViewModel);
        }

        /// <summary>
        /// Inflates the memory panel once and binds it to the calculator view model together with
        /// this fragment's child fragment manager.
        /// </summary>
        private void InflateMemoryView(View view, CalculatorViewModel viewModel)
        {
            if (_memoryView != null) return;

            using (var memoryStub = view.FindViewById<ViewStub>(Resource.Id.programmerMemoryStub))
                memoryStub.Inflate();
            _memoryView = view.FindViewById<MemoryWithStatisticsView>(Resource.Id.programmerMemoryView);

            // inflated view is in the ordinary Fragment, so ChildFragmentManager must be passed
            _memoryView.BindTo(viewModel, base.ChildFragmentManager);
        }

        /// <summary>
        /// Tears down in dependency order. The subscriptions go first, so no handler runs against a
        /// disposed widget. Then the orchestrator goes, then each view wrapper, and
        /// base.OnDestroyView runs last. The lazily inflated panels are set to null, so after the
        /// view is recreated their Inflate methods work on the new layout's stubs instead of
        /// returning early.
        /// </summary>
        public override void OnDestroyView()
        {
            // Disposed before the widgets, so click and property handlers stop before the views
            // they touch are released.
            _subscriptions?.Dispose();
            // The orchestrator is disposed here, and BindToViewModel resolves a new one when the
            // view is created again.
            _orchestrator?.Dispose();
            _addButton?.Dispose();
            _andButton?.Dispose();
            _asciiButton?.Dispose();
            _asciiView?.Dispose();
            // Clearing this field lets InflateAsciiView pass its null guard when a new view is
            // created.
            _asciiView = null;
            _binaryDisplayButton?.Dispose();
            _binaryDisplayTextView?.Dispose();
            _binaryLabelTextView?.Dispose();
            _bitsButton?.Dispose();
            _bitsView?.Dispose();
            // Reset so a recreated view inflates a fresh bits panel from its own stub.
            _bitsView = null;
            _clearButton?.Dispose();
            _closeBracketButton?.Dispose();
            _commandBar?.Dispose();
            _decimalDisplayButton?.Dispose();
            _decimalDisplayTextView?.Dispose();
            _decimalLabelTextView?.Dispose();
            _deleteButton?.Dispose();
            _divideButton?.Dispose();
            _equalsButton?.Dispose();
            _expressionTextView?.Dispose();
            _functionsButton?.Dispose();
            _functionsView?.Dispose();
            // Reset so InflateFunctionsView inflates again in the next view instead of keeping a
            // disposed panel.
            _functionsView = null;
            _hexadecimalAButton?.Dispose();
            _hexadecimalBButton?.Dispose();
            _hexadecimalCButton?.Dispose();
            _hexadecimalDButton?.Dispose();
            _hexadecimalDisplayButton?.Dispose();
            _hexadecimalDisplayTextView?.Dispose();
            _hexadecimalEButton?.Dispose();
            _hexadecimalEightButton?.Dispose();
            _hexadecimalFButton?.Dispose();
            _hexadecimalFiveButton?.Dispose();
            _hexadecimalFourButton?.Dispose();
            _hexadecimalLabelTextView?.Dispose();
            _hexadecimalNineButton?.Dispose();
            _hexadecimalOneButton?.Dispose();
            _hexadecimalSevenButton?.Dispose();
            _hexadecimalSixButton?.Dispose();
            _hexadecimalThreeButton?.Dispose();
            _hexadecimalTwoButton?.Dispose();
            _hexadecimalZeroButton?.Dispose();
            _memoryButton?.Dispose();
            _memoryView?.Dispose();
            // Reset so a recreated view inflates and binds a new memory panel with the current
            // child fragment manager.
            _memoryView = null;
            _multiplyButton?.Dispose();
            _negateButton?.Dispose();
            _notButton?.Dispose();
            _numberButtons?.Dispose();
            _octalDisplayButton?.Dispose();
            _octalDisplayTextView?.Dispose();
            _octalLabelTextView?.Dispose();
            _openBracketButton?.Dispose();
            _orButton?.Dispose();
            _subscriptions?.Dispose();
            _subtractButton?.Dispose();
            _xorButton?.Dispose();
            // The base implementation is called after this fragment has released its own
            // resources.
            base.OnDestroyView();
        }
    }
}
