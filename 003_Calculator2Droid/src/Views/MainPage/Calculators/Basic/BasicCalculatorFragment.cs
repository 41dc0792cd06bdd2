/*
 * Builds the basic calculator screen from its layout, resolves a BasicCalculatorOrchestrator and
 * connects the two through reactive subscriptions. View-model property changes flow in and update
 * the expression text, the equals label and which controls are visible. Button clicks flow out as
 * CalculatorActionCommand calls that carry the name of a key, operator, action or function enum
 * member. OnCreateView finds every view before BindToViewModel subscribes to anything, and
 * OnDestroyView releases the subscriptions before the views. The memory panel sits in a view stub
 * and is inflated only when the memory content is first shown.
 */
using System;
using System.Reactive.Disposables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Calculator2.Common;
using Calculator2.Core;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Droid.Views.MainPage.Calculators.Memory;
using Calculator2.Droid.Views.MainPage.Calculators.Shortcuts;
using Calculator2.Views.MainPage.Calculators.Basic;
using Calculator2.Views.MainPage.Calculators.Memory;

namespace Calculator2.Droid.Views.MainPage.Calculators.Basic
{
    /// <summary>
    /// Basic calculator screen: a decimal keypad with brackets, percentage, negate and square
    /// root, and a memory panel that is inflated from its view stub the first time it is shown.
    /// </summary>
    internal sealed class BasicCalculatorFragment : Fragment
    {
        private Button _addButton;
        private Button _clearButton;
        private Button _closeBracketButton;
        private CommandBar _commandBar;
        private Button _decimalPointButton;
        private Button _deleteButton;
        private DisplayTextView _displayTextView;
        private Button _divideButton;
        private Button _eightButton;
        private Button _equalsButton;
        private TextView _expressionTextView;
        private Button _fiveButton;
        private Button _fourButton;
        private Button _memoryButton;
        /// <summary>
        /// Null until the memory panel is first shown, and set back to null in OnDestroyView.
        /// </summary>
        private MemoryListView _memoryListView;
        private Button _multiplyButton;
        private Button _negateButton;
        private Button _nineButton;
        /// <summary>
        /// This is a container, not a button, so hiding it hides every digit key at once.
        /// </summary>
        private View _numberButtons;
        private Button _oneButton;
        private Button _openBracketButton;
        /// <summary>
        /// Owns the view model this fragment binds to. It is replaced on each view creation and
        /// disposed in OnDestroyView.
        /// </summary>
        private BasicCalculatorOrchestrator _orchestrator;
        private Button _percentageButton;
        private Button _sevenButton;
        private Button _sixButton;
        private Button _squareRootButton;
        /// <summary>
        /// Holds all the view-model and click subscriptions so they can be disposed together.
        /// </summary>
        private IDisposable _subscriptions;
        private Button _subtractButton;
        private Button _threeButton;
        private Button _twoButton;
        private Button _zeroButton;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because a fragment returns its view and the framework adds
            // that view to the container.
            var view = inflater.Inflate(Resource.Layout.fragment_basic_calculator, container, false);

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
            _decimalPointButton = view.FindViewById<Button>(Resource.Id.decimalPointButton);
            _addButton = view.FindViewById<Button>(Resource.Id.addButton);
            _subtractButton = view.FindViewById<Button>(Resource.Id.subtractButton);
            _multiplyButton = view.FindViewById<Button>(Resource.Id.multiplyButton);
            _divideButton = view.FindViewById<Button>(Resource.Id.divideButton);
            _equalsButton = view.FindViewById<Button>(Resource.Id.equalsButton);
            _openBracketButton = view.FindViewById<Button>(Resource.Id.openBracketButton);
            _closeBracketButton = view.FindViewById<Button>(Resource.Id.closeBracketButton);
            _percentageButton = view.FindViewById<Button>(Resource.Id.percentageButton);
            _negateButton = view.FindViewById<Button>(Resource.Id.negateButton);
            _squareRootButton = view.FindViewById<Button>(Resource.Id.squareRootButton);
            _deleteButton = view.FindViewById<Button>(Resource.Id.deleteButton);
            _clearButton = view.FindViewById<Button>(Resource.Id.clearButton);
            _memoryButton = view.FindViewById<Button>(Resource.Id.memoryButton);
            _numberButtons = view.FindViewById(Resource.Id.numberButtons);
            _displayTextView = view.FindViewById<DisplayTextView>(Resource.Id.displayTextView);
            _expressionTextView = view.FindViewById<TextView>(Resource.Id.expressionTextView);
            _commandBar = view.FindViewById<CommandBar>(Resource.Id.commandBar);

            // Every field must be set before this call, because the subscriptions and bindings
            // read them straight away.
            BindToViewModel(view);

            return view;
        }

        /// <summary>
        /// Runs once per created view. The view argument is the freshly inflated root, which
        /// ShowMemory later searches for the memory stub.
        /// </summary>
        private void BindToViewModel(View view)
        {
            // A fresh orchestrator is resolved for each view and disposed in OnDestroyView.
            _orchestrator = Singleton.Current.Resolve<BasicCalculatorOrchestrator>();
            var viewModel = _orchestrator.ViewModel;

            // The decimal key shows the separator supplied by the view model rather than a fixed
            // character.
            _decimalPointButton.Text = viewModel.DecimalSeparator;

            // This one property-change stream feeds the three property subscriptions below.
            var vm = viewModel.ObserveProperties();

            // Click handlers send enum member names as text, for example "Zero" from
            // NumberKey.Zero, so renaming a member changes the string the command receives.
            _subscriptions = new CompositeDisposable
            {
                ShortcutsDialog.BindTo(Context, viewModel.ShortcutsViewModel),
                vm.SelectDistinct(v => v.Expression).Subscribe(expression => { _expressionTextView.Text = expression; }),
                vm.SelectDistinct(v => v.EqualsButtonContent).Subscribe(content => { _equalsButton.Text = content; }),
                vm.SelectDistinct(v => v.VisibleContent).Subscribe(content =>
                {
                    // Marks the memory button as selected while memory is the visible content.
                    _memoryButton.Selected = content == Content.Memory;
                    // The panel is shown, and inflated on its first showing, before the keypad
                    // controls are hidden.
                    ShowMemory(content == Content.Memory, view, viewModel.MemoryViewModel);

                    // While the memory panel is open it takes the keypad's place. Clear, delete and
                    // the memory button stay visible.
                    _numberButtons.SetVisibility(content == Content.Default);
                    _openBracketButton.SetVisibility(content == Content.Default);
                    _closeBracketButton.SetVisibility(content == Content.Default);
                    _percentageButton.SetVisibility(content == Content.Default);
                    _negateButton.SetVisibility(content == Content.Default);
                    _squareRootButton.SetVisibility(content == Content.Default);
                    _divideButton.SetVisibility(content == Content.Default);
                    _multiplyButton.SetVisibility(content == Content.Default);
                    _subtractButton.SetVisibility(content == Content.Default);
                    _addButton.SetVisibility(content == Content.Default);
                    _equalsButton.SetVisibility(content == Content.Default);
                }),
                _zeroButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Zero.ToString())),
                _oneButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.One.ToString())),
                _twoButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Two.ToString())),
                _threeButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Three.ToString())),
                _fourButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Four.ToString())),
                _fiveButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Five.ToString())),
                _sixButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Six.ToString())),
                _sevenButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Seven.ToString())),
                _eightButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Eight.ToString())),
                _nineButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.Nine.ToString())),
                _decimalPointButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(NumberKey.DecimalPoint.ToString())),
                _addButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Add.ToString())),
                _subtractButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Subtract.ToString())),
                _multiplyButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Multiply.ToString())),
                _divideButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Divide.ToString())),
                _equalsButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Equals.ToString())),
                _openBracketButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.OpenBracket.ToString())),
                _closeBracketButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.CloseBracket.ToString())),
                _percentageButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Percentage.ToString())),
                _negateButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.Negate.ToString())),
                _squareRootButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.SquareRoot.ToString())),
                _deleteButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Backspace.ToString())),
                // A long press on delete clears, as in the other calculators.
                _deleteButton.ObserveLongClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Clear.ToString())),
                _clearButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Clear.ToString())),
                _memoryButton.ObserveClick().Subscribe(_ => viewModel.ChangeVisibleContentCommand.Execute(Content.Memory.ToString())),
                _displayTextView.ObserveLongClick().Subscribe(v => v.OpenContextMenu())
            };

            // Bound after the subscriptions exist and before Load, so the state Load publishes
            // reaches views that are already listening.
            _displayTextView.BindTo(viewModel.DisplayViewModel);
            // The command bar binds to its own view model, taken from the same page view model.
            _commandBar.BindTo(viewModel.CommandBarViewModel);

            viewModel.Load();
        }

        /// <summary>
        /// The panel is inflated on its first show only; before that a hide has nothing to hide.
        /// </summary>
        private void ShowMemory(bool show, View view, MemoryViewModel memoryViewModel)
        {
            // A show inflates the panel first, so _memoryListView is already set when its
            // visibility is applied below.
            if (show)
            {
                InflateMemoryView(view, memoryViewModel);
            }

            _memoryListView?.SetVisibility(show);
        }

        private void InflateMemoryView(View view, MemoryViewModel memoryViewModel)
        {
            // Later shows reuse the panel, because the stub has already been replaced in the
            // hierarchy and cannot be inflated again.
            if (_memoryListView != null)
            {
                return;
            }

            // The stub is gone from the hierarchy once inflated, so the panel is then found by the
            // memory list's own id.
            using (var viewStub = view.FindViewById<ViewStub>(Resource.Id.memoryStubView))
            {
                // Only the managed wrapper of the stub is disposed here; the inflated panel stays
                // in the layout.
                viewStub.Inflate();
            }

            _memoryListView = view.FindViewById<MemoryListView>(Resource.Id.memoryListView);
            // The panel is bound once, to the memory view model current when it was inflated.
            // Later shows only change its visibility.
            _memoryListView.BindTo(memoryViewModel);
        }

        /// <summary>
        /// Subscriptions go first, so no late notification reaches a disposed view, then the
        /// orchestrator, then the views.
        /// </summary>
        public override void OnDestroyView()
        {
            _subscriptions?.Dispose();
            _orchestrator?.Dispose();
            // The views are released only after the subscriptions and the orchestrator, so no
            // handler can run against a disposed view.
            _commandBar?.Dispose();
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
            _decimalPointButton?.Dispose();
            _addButton?.Dispose();
            _subtractButton?.Dispose();
            _multiplyButton?.Dispose();
            _divideButton?.Dispose();
            _equalsButton?.Dispose();
            _openBracketButton?.Dispose();
            _closeBracketButton?.Dispose();
            _percentageButton?.Dispose();
            _negateButton?.Dispose();
            _squareRootButton?.Dispose();
            _deleteButton?.Dispose();
            _clearButton?.Dispose();
            _memoryButton?.Dispose();
            _numberButtons?.Dispose();
            _displayTextView?.Dispose();
            _expressionTextView?.Dispose();
            _memoryListView?.Dispose();
            // A fragment can outlive its view. Clearing this field lets the next OnCreateView
            // inflate and bind a panel in the new layout instead of keeping the disposed one.
            _memoryListView = null;

            // The base call comes last, after every view has been released.
            base.OnDestroyView();
        }
    }
}
