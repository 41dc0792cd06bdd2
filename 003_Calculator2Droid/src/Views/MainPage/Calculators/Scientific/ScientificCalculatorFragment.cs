/*
 * Runs the scientific calculator screen as an Android fragment: it inflates the layout, finds
 * every widget, links it to a view model taken from a resolved orchestrator, and tears all of it
 * down again when the view is destroyed. OnCreateView finds the widgets and then calls
 * BindToViewModel, which subscribes view-model property streams to update the UI and turns each
 * button tap into a command call carrying a string id. The functions, constants and memory panels
 * are inflated lazily from ViewStubs the first time their content is selected, and are kept until
 * the view is destroyed. OnDestroyView disposes subscriptions before the objects they touch and
 * nulls the lazy panels so a recreated view inflates them again.
 */
using System;
using System.Reactive.Disposables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Calculator2.Common;
using Calculator2.Droid.Views.MainPage.Calculators.Constants;
using Calculator2.Droid.Views.MainPage.Calculators.Memory;
using Calculator2.Droid.Views.MainPage.Calculators.Scientific.Functions;
using Calculator2.Droid.Views.MainPage.Calculators.Shortcuts;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Domain.Calculator;
using Calculator2.Core;
using Calculator2.Views.MainPage.Calculators.Scientific;

namespace Calculator2.Droid.Views.MainPage.Calculators.Scientific
{
    /// <summary>
    /// Also serves as an IMemoryFragmentParent by exposing the memory and statistics view models of
    /// the current orchestrator.
    /// </summary>
    internal sealed class ScientificCalculatorFragment
        : Fragment, IMemoryFragmentParent
    {
        private Button _addButton;
        private Button _clearButton;
        private Button _closeBracketButton;
        private CommandBar _commandBar;
        private Button _constantsButton;
        private ConstantsExpandableListView _constantsView;
        private Button _cosButton;
        private Button _decimalPointButton;
        private Button _deleteButton;
        private DisplayTextView _displayTextView;
        private Button _divideButton;
        private Button _eightButton;
        private Button _equalsButton;
        private Button _exponentButton;
        private Button _exponentiateButton;
        private TextView _expressionTextView;
        private Button _fiveButton;
        private Button _fourButton;
        private Button _functionsButton;
        /// <summary>
        /// Stays null until the functions panel is first shown, and is reset to null in
        /// OnDestroyView; the same lifecycle applies to _constantsView and _memoryView.
        /// </summary>
        private ScientificFunctionsView _functionsView;
        private Button _memoryButton;
        private MemoryWithStatisticsView _memoryView;
        private Button _multiplyButton;
        private Button _negateButton;
        private Button _nineButton;
        /// <summary>
        /// Container for the digit keys, so all of them can be hidden with one visibility call
        /// instead of one call per digit.
        /// </summary>
        private View _numberButtons;
        private Button _oneButton;
        private Button _openBracketButton;
        /// <summary>
        /// Set in BindToViewModel and disposed in OnDestroyView; the fragment treats it as its own
        /// and takes its ViewModel from it.
        /// </summary>
        private ScientificCalculatorOrchestrator _orchestrator;
        private Button _sevenButton;
        private Button _sinButton;
        private Button _sixButton;
        private Button _squareButton;
        private Button _squareRootButton;
        /// <summary>
        /// One CompositeDisposable holding every binding made in BindToViewModel, so a single
        /// Dispose detaches them all.
        /// </summary>
        private IDisposable _subscriptions;
        private Button _subtractButton;
        private Button _tanButton;
        private Button _threeButton;
        private Button _twoButton;
        private Button _zeroButton;

        /// <summary>
        /// The null-conditional chain returns null when read before OnCreateView has resolved the
        /// orchestrator, instead of throwing.
        /// </summary>
        public Calculator2.Views.MainPage.Calculators.Memory.MemoryViewModel MemoryViewModel
        {
            get { return _orchestrator?.ViewModel?.MemoryViewModel; }
        }

        public Calculator2.Views.MainPage.Calculators.Memory.StatisticsViewModel StatisticsViewModel
        {
            get { return _orchestrator?.ViewModel?.StatisticsViewModel; }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager attaches the returned view to the
            // container itself.
            var view = inflater.Inflate(Resource.Layout.ScientificCalculatorFragment, container, false);

            _deleteButton = view.FindViewById<Button>(Resource.Id.deleteButton);
            _decimalPointButton = view.FindViewById<Button>(Resource.Id.decimalPointButton);
            _zeroButton = view.FindViewById<Button>(Resource.Id.number0Button);
            _oneButton = view.FindViewById<Button>(Resource.Id.number1Button);
            _twoButton = view.FindViewById<Button>(Resource.Id.number2Button);
            _threeButton = view.FindViewById<Button>(Resource.Id.number3Button);
            _fourButton = view.FindViewById<Button>(Resource.Id.number4Button);
            _fiveButton = view.FindViewById<Button>(Resource.Id.number5Button);
            _sixButton = view.FindViewById<Button>(Resource.Id.number6Button);
            _sevenButton = view.FindViewById<Button>(Resource.Id.number7Button);
            _eightButton = view.FindViewById<Button>(Resource.Id.number8Button);
            _nineButton = view.FindViewById<Button>(Resource.Id.number9Button);
            _sinButton = view.FindViewById<Button>(Resource.Id.sinButton);
            _cosButton = view.FindViewById<Button>(Resource.Id.cosButton);
            _tanButton = view.FindViewById<Button>(Resource.Id.tanButton);
            _openBracketButton = view.FindViewById<Button>(Resource.Id.openBracketButton);
            _closeBracketButton = view.FindViewById<Button>(Resource.Id.closeBracketButton);
            _squareRootButton = view.FindViewById<Button>(Resource.Id.squareRootButton);
            _negateButton = view.FindViewById<Button>(Resource.Id.negateButton);
            _exponentButton = view.FindViewById<Button>(Resource.Id.exponentButton);
            _squareButton = view.FindViewById<Button>(Resource.Id.squareButton);
            _addButton = view.FindViewById<Button>(Resource.Id.addButton);
            _subtractButton = view.FindViewById<Button>(Resource.Id.subtractButton);
            _multiplyButton = view.FindViewById<Button>(Resource.Id.multiplyButton);
            _divideButton = view.FindViewById<Button>(Resource.Id.divideButton);
            _exponentiateButton = view.FindViewById<Button>(Resource.Id.exponentiateButton);
            _equalsButton = view.FindViewById<Button>(Resource.Id.equalsButton);
            _functionsButton = view.FindViewById<Button>(Resource.Id.functionsButton);
            _constantsButton = view.FindViewById<Button>(Resource.Id.constantsButton);
            _memoryButton = view.FindViewById<Button>(Resource.Id.memoryButton);
            _clearButton = view.FindViewById<Button>(Resource.Id.clearButton);
            _displayTextView = view.FindViewById<DisplayTextView>(Resource.Id.displayTextView);
            _expressionTextView = view.FindViewById<TextView>(Resource.Id.expressionTextView);
            _numberButtons = view.FindViewById<View>(Resource.Id.numberButtons);
            _commandBar = view.FindViewById<CommandBar>(Resource.Id.commandBar);

            // Html.FromHtml builds a spanned label with a small superscript, which plain Text
            // cannot show, so these three buttons get TextFormatted instead of Text.
            _exponentiateButton.TextFormatted = Html.FromHtml("x<sup><small>n</small></sup>");
            _exponentButton.TextFormatted = Html.FromHtml("×10<sup><small>n</small></sup>");
            _squareButton.TextFormatted = Html.FromHtml("x<sup><small>2</small></sup>");

            // Binding must come after every FindViewById above, because the subscriptions and lazy
            // panel code read these fields.
            BindToViewModel(view);

            return view;
        }

        private void BindToViewModel(View view)
        {
            // The orchestrator comes from the shared container, not from a constructor, because
            // Android creates fragments itself.
            _orchestrator = Singleton.Current.Resolve<ScientificCalculatorOrchestrator>();
            var viewModel = _orchestrator.ViewModel;

            // The separator is read once at bind time and is not observed, so the label keeps this
            // value for the life of the view.
            _decimalPointButton.Text = viewModel.DecimalSeparator;

            // SelectDistinct on this stream passes a property value on only when it differs from
            // the previous one, so each handler below runs only on real changes.
            var vm = viewModel.ObserveProperties();

            // Holds the shortcuts dialog binding, the property handlers and every click handler
            // together; the entries have no ordering dependency on one another.
            _subscriptions = new CompositeDisposable {
                ShortcutsDialog.BindTo(Context, viewModel.ShortcutsViewModel),
                vm.SelectDistinct(v => v.Expression).Subscribe(expression =>
                {
                    _expressionTextView.Text = expression;
                }),
                vm.SelectDistinct(v => v.EqualsButtonContent).Subscribe(content =>
                {
                    _equalsButton.Text = content;
                }),
                vm.SelectDistinct(v => v.VisibleContent).Subscribe(content =>
                {
                    // Marks at most one panel button as selected; for Content.Default none of the
                    // three is selected.
                    _functionsButton.Selected = content == Content.Functions;
                    _constantsButton.Selected = content == Content.Constants;
                    _memoryButton.Selected = content == Content.Memory;

                    // All three Show calls run on every change so the previous panel is hidden.
                    // Example: going from Functions to Memory calls ShowFunctions(false), which
                    // hides the existing panel; then ShowConstants(false), a no-op if constants
                    // were never inflated; then ShowMemory(true), which inflates the memory panel
                    // on first use and shows it.
                    ShowFunctions(content == Content.Functions, view, viewModel.FunctionsViewModel);
                    ShowConstants(content == Content.Constants, view, viewModel.GroupedConstantsViewModel);
                    ShowMemory(content == Content.Memory, view, viewModel);

                    // The keypad is visible only in Content.Default, so opening any panel hides
                    // these keys and the digit container. The clear, delete, decimal point and
                    // panel buttons are not toggled here and stay visible.
                    _sinButton.SetVisibility(content == Content.Default);
                    _cosButton.SetVisibility(content == Content.Default);
                    _tanButton.SetVisibility(content == Content.Default);
                    _exponentiateButton.SetVisibility(content == Content.Default);
                    _openBracketButton.SetVisibility(content == Content.Default);
                    _closeBracketButton.SetVisibility(content == Content.Default);
                    _squareRootButton.SetVisibility(content == Content.Default);
                    _divideButton.SetVisibility(content == Content.Default);
                    _negateButton.SetVisibility(content == Content.Default);
                    _exponentButton.SetVisibility(content == Content.Default);
                    _squareButton.SetVisibility(content == Content.Default);
                    _multiplyButton.SetVisibility(content == Content.Default);
                    _subtractButton.SetVisibility(content == Content.Default);
                    _addButton.SetVisibility(content == Content.Default);
                    _equalsButton.SetVisibility(content == Content.Default);
                    _numberButtons.SetVisibility(content == Content.Default);
                }),
                _functionsButton.ObserveClick().Subscribe(_ =>
                {
                    // The command takes a string parameter, so the Content value is passed by its
                    // enum name.
                    viewModel.ChangeVisibleContentCommand.Execute(Content.Functions.ToString());
                }),
                _constantsButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.ChangeVisibleContentCommand.Execute(Content.Constants.ToString());
                }),
                _memoryButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.ChangeVisibleContentCommand.Execute(Content.Memory.ToString());
                }),
                _clearButton.ObserveClick().Subscribe(_ =>
                {
                    // Clear is reachable both here and through a long press on the delete button
                    // further down.
                    viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Clear.ToString());
                }),
                _sinButton.ObserveClick().Subscribe(_ =>
                {
                    // Functions, operators, number keys and action ids all go through the same
                    // CalculatorActionCommand, and only the name string reaches it, not the enum
                    // type.
                    viewModel.CalculatorActionCommand.Execute(FunctionId.Sin.ToString());
                }),
                _cosButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(FunctionId.Cos.ToString());
                }),
                _tanButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(FunctionId.Tan.ToString());
                }),
                _exponentiateButton.ObserveClick().Subscribe(_ =>
                {
                    // Operator.Exponentiate is the x to the n key, unlike NumberKey.Exponent
                    // below, which is the times ten to the n key sent as a number key.
                    viewModel.CalculatorActionCommand.Execute(Operator.Exponentiate.ToString());
                }),
                _openBracketButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(CalculatorActionId.OpenBracket.ToString());
                }),
                _closeBracketButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(CalculatorActionId.CloseBracket.ToString());
                }),
                _squareRootButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(FunctionId.SquareRoot.ToString());
                }),
                _divideButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(Operator.Divide.ToString());
                }),
                _negateButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(FunctionId.Negate.ToString());
                }),
                _exponentButton.ObserveClick().Subscribe(_ =>
                {
                    // Sent as a NumberKey, not as an Operator, so exponent entry goes through the
                    // same path as digits and the decimal point.
                    viewModel.CalculatorActionCommand.Execute(NumberKey.Exponent.ToString());
                }),
                _squareButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(FunctionId.Square.ToString());
                }),
                _multiplyButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(Operator.Multiply.ToString());
                }),
                _subtractButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(Operator.Subtract.ToString());
                }),
                _addButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(Operator.Add.ToString());
                }),
                _zeroButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(NumberKey.Zero.ToString());
                }),
                _oneButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(NumberKey.One.ToString());
                }),
                _twoButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(NumberKey.Two.ToString());
                }),
                _threeButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(NumberKey.Three.ToString());
                }),
                _fourButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(NumberKey.Four.ToString());
                }),
                _fiveButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(NumberKey.Five.ToString());
                }),
                _sixButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(NumberKey.Six.ToString());
                }),
                _sevenButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(NumberKey.Seven.ToString());
                }),
                _eightButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(NumberKey.Eight.ToString());
                }),
                _nineButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(NumberKey.Nine.ToString());
                }),
                _decimalPointButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(NumberKey.DecimalPoint.ToString());
                }),
                _deleteButton.ObserveClick().Subscribe(_ =>
                {
                    // A short tap on delete sends Backspace.
                    viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Backspace.ToString());
                }),
                _deleteButton.ObserveLongClick().Subscribe(_ =>
                {
                    // A long press on the same button sends Clear, doing the same as the clear
                    // button.
                    viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Clear.ToString());
                }),
                _equalsButton.ObserveClick().Subscribe(_ =>
                {
                    viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Equals.ToString());
                }),
                _displayTextView.ObserveLongClick().Subscribe(v => v.OpenContextMenu()),
            };

            // These two bindings are made outside _subscriptions; the command bar is disposed on
            // its own in OnDestroyView.
            _displayTextView.BindTo(viewModel.DisplayViewModel);
            _commandBar.BindTo(viewModel.CommandBarViewModel);

            // Load runs last, after every subscription and binding is in place, so any property
            // changes it makes reach the UI handlers above.
            viewModel.Load();
        }

        /// <summary>
        /// Inflates the panel only when it is to be shown; when hiding a panel that was never
        /// inflated, the null-conditional call does nothing.
        /// </summary>
        private void ShowFunctions(bool show, View view, Calculator2.Views.MainPage.Calculators.Scientific.ScientificFunctionsViewModel functionsViewModel)
        {
            if (show)
            {
                InflateFunctionsView(view, functionsViewModel);
            }

            _functionsView?.SetVisibility(show);
        }

        private void ShowConstants(bool show, View view, Calculator2.Views.MainPage.Calculators.Constants.GroupedConstantsViewModel constantsViewModel)
        {
            if (show)
            {
                InflateConstantsView(view, constantsViewModel);
            }

            _constantsView?.SetVisibility(show);
        }

        private void ShowMemory(bool show, View view, Calculator2.Views.MainPage.Calculators.CalculatorViewModel viewModel)
        {
            if (show)
            {
                InflateMemoryView(view, viewModel);
            }

            _memoryView?.SetVisibility(show);
        }

        /// <summary>
        /// The early return makes repeat calls harmless, which matters because a ViewStub removes
        /// itself from the hierarchy once inflated and a second lookup of the stub id would find
        /// nothing.
        /// </summary>
        private void InflateFunctionsView(View view, Calculator2.Views.MainPage.Calculators.Scientific.ScientificFunctionsViewModel functionsViewModel)
        {
            if (_functionsView != null)
            {
                return;
            }

            // The using block releases the managed wrapper of the stub right after Inflate, since
            // the stub is no longer part of the layout afterwards.
            using (ViewStub viewStub = view.FindViewById<ViewStub>(Resource.Id.functionsViewStub))
            {
                viewStub.Inflate();
            }

            // The inflated panel is looked up by its own id within the fragment view and bound
            // once; later show and hide calls only change its visibility.
            _functionsView = view.FindViewById<ScientificFunctionsView>(Resource.Id.scientificFunctionsView);
            _functionsView.BindTo(functionsViewModel);
        }

        private void InflateConstantsView(View view, Calculator2.Views.MainPage.Calculators.Constants.GroupedConstantsViewModel constantsViewModel)
        {
            if (_constantsView != null)
            {
                return;
            }

            using (ViewStub viewStub = view.FindViewById<ViewStub>(Resource.Id.constantsViewStub))
            {
                viewStub.Inflate();
            }

            _constantsView = view.FindViewById<ConstantsExpandableListView>(Resource.Id.constantsView);
            // Same lazy pattern as the functions panel; the constants list also needs the
            // fragment's LayoutInflater to build its rows.
            _constantsView.BindTo(constantsViewModel, LayoutInflater);
        }

        private void InflateMemoryView(View view, Calculator2.Views.MainPage.Calculators.CalculatorViewModel viewModel)
        {
            if (_memoryView != null)
            {
                return;
            }

            using (ViewStub viewStub = view.FindViewById<ViewStub>(Resource.Id.memoryViewStub))
            {
                viewStub.Inflate();
            }

            _memoryView = view.FindViewById<MemoryWithStatisticsView>(Resource.Id.memoryWithStatisticsView);
            // The memory panel gets the whole calculator view model and the ChildFragmentManager,
            // so any fragments it hosts are nested in this fragment's lifecycle.
            _memoryView.BindTo(viewModel, ChildFragmentManager);
        }

        /// <summary>
        /// Disposal order matters: subscriptions go first so no handler runs against a disposed
        /// widget or orchestrator, then the orchestrator, then the managed wrappers of every
        /// widget.
        /// </summary>
        public override void OnDestroyView()
        {
            _subscriptions?.Dispose();
            _orchestrator?.Dispose();
            _commandBar?.Dispose();
            _deleteButton?.Dispose();
            _decimalPointButton?.Dispose();
            _zeroButton?.Dispose();
            _oneButton?.Dispose();
            _twoButton?.Dispose();
            _threeButton?.Dispose();
            _fourButton?.Dispose();
            _fiveButton?.Dispose();
            _sixButton?.Dispose();
            _sevenButton?.Dispose();
            _eightButton?.Dispose();
            _nineButton?.Dispose();
            _sinButton?.Dispose();
            _cosButton?.Dispose();
            _tanButton?.Dispose();
            _openBracketButton?.Dispose();
            _closeBracketButton?.Dispose();
            _squareRootButton?.Dispose();
            _negateButton?.Dispose();
            _exponentButton?.Dispose();
            _squareButton?.Dispose();
            _addButton?.Dispose();
            _subtractButton?.Dispose();
            _multiplyButton?.Dispose();
            _divideButton?.Dispose();
            _exponentiateButton?.Dispose();
            _equalsButton?.Dispose();
            _functionsButton?.Dispose();
            _constantsButton?.Dispose();
            _memoryButton?.Dispose();
            _clearButton?.Dispose();
            _displayTextView?.Dispose();
            _expressionTextView?.Dispose();
            _numberButtons?.Dispose();

            // The lazy panels are nulled as well as disposed so the guards in the Inflate methods
            // let a recreated view inflate fresh panels from its own stubs; the other fields are
            // simply reassigned by the next OnCreateView.
            _functionsView?.Dispose();
            _functionsView = null;
            _constantsView?.Dispose();
            _constantsView = null;
            _memoryView?.Dispose();
            _memoryView = null;

            // The base call comes last, after all of this fragment's references have been
            // released.
            base.OnDestroyView();
        }
    }
}
