/*
 * Drives the financial calculator screen: it inflates the layout, finds every key and display
 * view, and binds them to the view model of a FinancialCalculatorOrchestrator resolved from the
 * singleton container. Data flows both ways through reactive streams: view-model property changes,
 * filtered to distinct values, update text, selection and key visibility, while key presses go
 * back to the view model's commands as string arguments. The functions, rates and memory panels
 * are inflated lazily from view stubs the first time VisibleContent selects them, and they share
 * screen space with the basic keypad. OnDestroyView disposes the subscriptions, the orchestrator
 * and every view wrapper, and clears the panel fields so a recreated view inflates its own panels.
 */
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Calculator2.Common;
using Calculator2.Core;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Droid.Views.MainPage.Calculators.Financial.Functions;
using Calculator2.Droid.Views.MainPage.Calculators.Financial.Rates;
using Calculator2.Droid.Views.MainPage.Calculators.Memory;
using Calculator2.Droid.Views.MainPage.Calculators.Shortcuts;
using Calculator2.Views.MainPage.Calculators.Financial;
using Calculator2.Views.MainPage.Calculators.Financial.Rates;
using Calculator2.Views.MainPage.Calculators.Functions;
using System;
using System.Reactive.Disposables;

namespace Calculator2.Droid.Views.MainPage.Calculators.Financial
{
    /// <summary>
    /// Besides hosting the calculator, the fragment implements IMemoryFragmentParent by exposing
    /// the memory and statistics view models of the resolved orchestrator.
    /// </summary>
    internal sealed class FinancialCalculatorFragment : Fragment, IMemoryFragmentParent
    {
        private Button _addButton;
        private Button _clearButton;
        private Button _closeBracketButton;
        private CommandBar _commandBar;
        private Button _decimalPointButton;
        private Button _deleteButton;
        private Button _discountButton;
        private DisplayTextView _displayTextView;
        private Button _divideButton;
        private Button _eightButton;
        private Button _equalsButton;
        private Button _exponentiateButton;
        private TextView _expressionTextView;
        private Button _fiveButton;
        private Button _fourButton;
        private Button _functionsButton;
        /// <summary>
        /// Stays null until the functions stub is first inflated; a non-null value is what tells
        /// InflateFunctionsView the stub has already been used. _ratesView and _memoryView follow
        /// the same rule.
        /// </summary>
        private FinancialFunctionsView _functionsView;
        private Button _logarithm10Button;
        private Button _markupButton;
        private Button _memoryButton;
        private MemoryWithStatisticsView _memoryView;
        private Button _multiplyButton;
        private Button _negateButton;
        private Button _nineButton;
        private View _numberButtons;
        private Button _oneButton;
        private Button _openBracketButton;
        /// <summary>
        /// Set in BindToViewModel and disposed in OnDestroyView; both memory properties below read
        /// through it.
        /// </summary>
        private FinancialCalculatorOrchestrator _orchestrator;
        private Button _percentageButton;
        private TextView _rateAmountTextView;
        private Button _ratesButton;
        private FinancialRatesView _ratesView;
        private Button _sevenButton;
        private Button _sixButton;
        /// <summary>
        /// One CompositeDisposable holding every view-model and click subscription, so a single
        /// Dispose detaches them all.
        /// </summary>
        private IDisposable _subscriptions;
        private Button _subtractButton;
        private Button _taxMinusButton;
        private Button _taxPlusButton;
        private Button _threeButton;
        private Button _twoButton;
        private Button _zeroButton;

        /// <summary>
        /// The null-conditional chain returns null instead of throwing when it is read before
        /// BindToViewModel has resolved the orchestrator.
        /// </summary>
        public Calculator2.Views.MainPage.Calculators.Memory.MemoryViewModel MemoryViewModel => _orchestrator?.ViewModel?.MemoryViewModel;
        public Calculator2.Views.MainPage.Calculators.Memory.StatisticsViewModel StatisticsViewModel => _orchestrator?.ViewModel?.StatisticsViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment returns the view and the fragment manager
            // adds it to the container itself.
            var view = inflater.Inflate(Resource.Layout.FragmentFinancial, container, false);

            _deleteButton = view.FindViewById<Button>(Resource.Id.delete_button);
            _decimalPointButton = view.FindViewById<Button>(Resource.Id.decimalPoint_button);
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
            _openBracketButton = view.FindViewById<Button>(Resource.Id.openBracket_button);
            _closeBracketButton = view.FindViewById<Button>(Resource.Id.closeBracket_button);
            _negateButton = view.FindViewById<Button>(Resource.Id.negate_button);
            _addButton = view.FindViewById<Button>(Resource.Id.add_button);
            _subtractButton = view.FindViewById<Button>(Resource.Id.subtract_button);
            _multiplyButton = view.FindViewById<Button>(Resource.Id.multiply_button);
            _divideButton = view.FindViewById<Button>(Resource.Id.divide_button);
            _exponentiateButton = view.FindViewById<Button>(Resource.Id.exponentiate_button);
            _logarithm10Button = view.FindViewById<Button>(Resource.Id.logarithm10_button);
            _percentageButton = view.FindViewById<Button>(Resource.Id.percentage_button);
            _taxPlusButton = view.FindViewById<Button>(Resource.Id.taxPlus_button);
            _taxMinusButton = view.FindViewById<Button>(Resource.Id.taxMinus_button);
            _markupButton = view.FindViewById<Button>(Resource.Id.markup_button);
            _discountButton = view.FindViewById<Button>(Resource.Id.discount_button);
            _equalsButton = view.FindViewById<Button>(Resource.Id.equals_button);
            _functionsButton = view.FindViewById<Button>(Resource.Id.functions_button);
            _ratesButton = view.FindViewById<Button>(Resource.Id.rates_button);
            _memoryButton = view.FindViewById<Button>(Resource.Id.memory_button);
            _clearButton = view.FindViewById<Button>(Resource.Id.clear_button);
            _displayTextView = view.FindViewById<DisplayTextView>(Resource.Id.display_textView);
            _rateAmountTextView = view.FindViewById<TextView>(Resource.Id.rateAmount_textView);
            _expressionTextView = view.FindViewById<TextView>(Resource.Id.expression_textView);
            _numberButtons = view.FindViewById<View>(Resource.Id.numbers_layout);
            _commandBar = view.FindViewById<CommandBar>(Resource.Id.commandBar);

            // Setting TextFormatted from HTML makes the n render as a small superscript, so the
            // key reads as x to the power n; plain Text would show the tags literally.
            _exponentiateButton.TextFormatted = Android.Text.Html.FromHtml("x<sup><small>n</small></sup>");
            _logarithm10Button.TextFormatted = Android.Text.Html.FromHtml("log<sub><small>10</small></sub>");

            //Side-effect
            BindToViewModel(view);

            return view;
        }

        /// <summary>
        /// Resolves the orchestrator, pushes initial values into the views, wires every
        /// subscription, and only then calls Load. The view is passed along so the panel stubs can
        /// be looked up inside it later.
        /// </summary>
        private void BindToViewModel(View view)
        {
            _orchestrator = Singleton.Current.Resolve<FinancialCalculatorOrchestrator>();
            var viewModel = _orchestrator.ViewModel;

            // The decimal key's label is taken from the view model, so it matches the separator
            // the view model inserts when NumberKey.DecimalPoint is sent.
            _decimalPointButton.Text = viewModel.DecimalSeparator;

            // SelectDistinct on this stream emits only when the selected property actually
            // changes, so each subscriber below sees a new value once rather than on every
            // property notification.
            var viewModelChanged = viewModel.ObserveProperties();

            _subscriptions = new CompositeDisposable
            {
                ShortcutsDialog.BindTo(Context, viewModel.ShortcutsViewModel),
                viewModelChanged.SelectDistinct(vm => vm.Expression).Subscribe(expression =>
                    {
                        _expressionTextView.Text = expression;
                    }),
                viewModelChanged.SelectDistinct(vm => vm.RateAmount).Subscribe(amount =>
                    {
                        _rateAmountTextView.Text = amount;
                    }),
                viewModelChanged.SelectDistinct(vm => vm.EqualsButtonContent).Subscribe(content =>
                    {
                        _equalsButton.Text = content;
                    }),
                viewModelChanged.SelectDistinct(vm => vm.VisibleContent).Subscribe(content =>
                {
                    // At most one of the three toggle buttons is selected, marking the panel on
                    // show; with Content.Default none are selected.
                    _functionsButton.Selected = content == Content.Functions;
                    _ratesButton.Selected = content == Content.Rates;
                    _memoryButton.Selected = content == Content.Memory;
                    // Every Show call runs on each change, so the panel that is no longer wanted
                    // is hidden in the same pass that shows the new one. For example, switching
                    // from Rates to Memory hides the rates view and inflates, if needed, and shows
                    // the memory view.
                    ShowFunctions(content == Content.Functions, view, viewModel.FunctionsViewModel);
                    ShowRates(content == Content.Rates, view, viewModel.FinancialRatesViewModel);
                    ShowMemory(content == Content.Memory, view, viewModel);
                    // The basic keypad is shown only for Content.Default; any panel content hides
                    // every key listed below so the panel can take their place.
                    _negateButton.SetVisibility(content == Content.Default);
                    _percentageButton.SetVisibility(content == Content.Default);
                    _divideButton.SetVisibility(content == Content.Default);
                    _multiplyButton.SetVisibility(content == Content.Default);
                    _numberButtons.SetVisibility(content == Content.Default);
                    _subtractButton.SetVisibility(content == Content.Default);
                    _addButton.SetVisibility(content == Content.Default);
                    _taxPlusButton.SetVisibility(content == Content.Default);
                    _taxMinusButton.SetVisibility(content == Content.Default);
                    _markupButton.SetVisibility(content == Content.Default);
                    _discountButton.SetVisibility(content == Content.Default);
                    _logarithm10Button.SetVisibility(content == Content.Default);
                    _exponentiateButton.SetVisibility(content == Content.Default);
                    _openBracketButton.SetVisibility(content == Content.Default);
                    _closeBracketButton.SetVisibility(content == Content.Default);
                    _equalsButton.SetVisibility(content == Content.Default);
                }),
                //bind button presses to commands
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
                _clearButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Clear.ToString())),
                _deleteButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Backspace.ToString())),
                _deleteButton.ObserveLongClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Clear.ToString())),
                _equalsButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Equals.ToString())),
                _addButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Add.ToString())),
                _subtractButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Subtract.ToString())),
                _multiplyButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Multiply.ToString())),
                _divideButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Divide.ToString())),
                _exponentiateButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Exponentiate.ToString())),
                _logarithm10Button.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.Logarithm10.ToString())),
                _taxPlusButton.ObserveClick().Subscribe(_ => viewModel.RateCommand.Execute("AddTax")),
                _taxMinusButton.ObserveClick().Subscribe(_ => viewModel.RateCommand.Execute("SubtractTax")),
                _markupButton.ObserveClick().Subscribe(_ => viewModel.RateCommand.Execute("Markup")),
                _discountButton.ObserveClick().Subscribe(_ => viewModel.RateCommand.Execute("Discount")),
                _openBracketButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.OpenBracket.ToString())),
                _closeBracketButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.CloseBracket.ToString())),
                _percentageButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Percentage.ToString())),
                _negateButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.Negate.ToString())),
                _functionsButton.ObserveClick().Subscribe(_ => viewModel.ChangeVisibleContentCommand.Execute(Content.Functions.ToString())),
                _ratesButton.ObserveClick().Subscribe(_ => viewModel.ChangeVisibleContentCommand.Execute(Content.Rates.ToString())),
                _memoryButton.ObserveClick().Subscribe(_ => viewModel.ChangeVisibleContentCommand.Execute(Content.Memory.ToString())),
                _displayTextView.ObserveLongClick().Subscribe(v => v.OpenContextMenu())
            };

            // The display and command bar are bound through their own BindTo calls rather than
            // through the composite subscription.
            _displayTextView.BindTo(viewModel.DisplayViewModel);
            _commandBar.BindTo(viewModel.CommandBarViewModel);

            //needs to be done after subscriptions because subscriptions handle loading of memory
            //since visible content can be memory on load
            viewModel.Load();
        }

        /// <summary>
        /// Inflates the functions panel only when it is to be shown, then toggles it; when hiding a
        /// panel that was never inflated, the null-conditional makes the call do nothing. On a load
        /// where VisibleContent is Default, none of the three stubs is inflated.
        /// </summary>
        private void ShowFunctions(bool show, View view, FunctionsViewModel functionsViewModel)
        {
            if (show)
            {
                InflateFunctionsView(view, functionsViewModel);
            }

            _functionsView?.SetVisibility(show);
        }

        /// <summary>
        /// Same show-or-hide pattern as ShowFunctions, for the rates panel.
        /// </summary>
        private void ShowRates(bool show, View view, FinancialRatesViewModel ratesViewModel)
        {
            if (show)
            {
                InflateRatesView(view, ratesViewModel);
            }

            _ratesView?.SetVisibility(show);
        }

        /// <summary>
        /// Same show-or-hide pattern for the memory panel, which takes the whole calculator view
        /// model instead of a child view model.
        /// </summary>
        private void ShowMemory(bool show, View view, Calculator2.Views.MainPage.Calculators.CalculatorViewModel viewModel)
        {
            if (show)
            {
                InflateMemoryView(view, viewModel);
            }

            _memoryView?.SetVisibility(show);
        }

        /// <summary>
        /// The null check makes this idempotent. It matters because an Android ViewStub can be
        /// inflated only once and replaces itself in the hierarchy, so a second lookup by the
        /// stub's id would find nothing.
        /// </summary>
        private void InflateFunctionsView(View view, FunctionsViewModel functionsViewModel)
        {
            if (_functionsView != null)
                return;

            // The using block disposes only the managed wrapper of the stub once it has done its
            // job of inflating the panel layout.
            using (var functionsViewStub = view.FindViewById<ViewStub>(Resource.Id.functions_viewStub))
            {
                functionsViewStub.Inflate();
            }

            // The panel is found by the id of the inflated view, not the stub's id, and is bound
            // once here; later visibility changes reuse this binding.
            _functionsView = view.FindViewById<FinancialFunctionsView>(Resource.Id.functions_view);
            _functionsView.BindTo(functionsViewModel);
        }

        private void InflateRatesView(View view, FinancialRatesViewModel ratesViewModel)
        {
            if (_ratesView != null)
                return;

            using (var ratesViewStub = view.FindViewById<ViewStub>(Resource.Id.rates_viewStub))
            {
                ratesViewStub.Inflate();
            }

            // Same one-time lookup and bind as the functions panel, using the rates panel's own
            // id.
            _ratesView = view.FindViewById<FinancialRatesView>(Resource.Id.rates_view);
            _ratesView.BindTo(ratesViewModel);
        }

        private void InflateMemoryView(View view, Calculator2.Views.MainPage.Calculators.CalculatorViewModel viewModel)
        {
            if (_memoryView != null)
                return;

            using (var memoryViewStub = view.FindViewById<ViewStub>(Resource.Id.memory_viewStub))
            {
                memoryViewStub.Inflate();
            }

            _memoryView = view.FindViewById<MemoryWithStatisticsView>(Resource.Id.memory_view);
            // Unlike the other two panels, the memory view also receives ChildFragmentManager, so
            // anything it hosts as a fragment is owned by this fragment.
            _memoryView.BindTo(viewModel, ChildFragmentManager);
        }

        /// <summary>
        /// Subscriptions are disposed first so no view-model notification or click handler runs
        /// against a view that is being disposed, and the orchestrator is disposed next. After that
        /// the Java view wrappers are released.
        /// </summary>
        public override void OnDestroyView()
        {
            _subscriptions?.Dispose();
            _orchestrator?.Dispose();
            _addButton?.Dispose();
            _clearButton?.Dispose();
            _closeBracketButton?.Dispose();
            _commandBar?.Dispose();
            _decimalPointButton?.Dispose();
            _deleteButton?.Dispose();
            _discountButton?.Dispose();
            _displayTextView?.Dispose();
            _divideButton?.Dispose();
            _eightButton?.Dispose();
            _equalsButton?.Dispose();
            _exponentiateButton?.Dispose();
            _expressionTextView?.Dispose();
            _fiveButton?.Dispose();
            _fourButton?.Dispose();
            _functionsButton?.Dispose();
            _functionsView?.Dispose();
            // The panel fields are reset to null so the next OnCreateView inflates the new
            // layout's stubs instead of returning early on a reference to the old view. The other
            // view fields need no reset because OnCreateView reassigns them all.
            _functionsView = null;
            _logarithm10Button?.Dispose();
            _markupButton?.Dispose();
            _memoryButton?.Dispose();
            _memoryView?.Dispose();
            _memoryView = null;
            _multiplyButton?.Dispose();
            _negateButton?.Dispose();
            _nineButton?.Dispose();
            _numberButtons?.Dispose();
            _oneButton?.Dispose();
            _openBracketButton?.Dispose();
            _percentageButton?.Dispose();
            _rateAmountTextView?.Dispose();
            _ratesButton?.Dispose();
            _ratesView?.Dispose();
            _ratesView = null;
            _sevenButton?.Dispose();
            _sixButton?.Dispose();
            _subtractButton?.Dispose();
            _taxMinusButton?.Dispose();
            _taxPlusButton?.Dispose();
            _threeButton?.Dispose();
            _twoButton?.Dispose();
            _zeroButton?.Dispose();
            // The base call comes last, after every reference the fragment held has been released.
            base.OnDestroyView();
        }
    }
}
