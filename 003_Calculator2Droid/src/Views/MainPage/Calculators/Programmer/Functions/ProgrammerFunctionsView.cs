/*
 * An Android FrameLayout for the programmer calculator's function keys: it inflates a layout of
 * buttons, gives some of them superscript or subscript labels, and then forwards each click to a
 * view model as a command string. The constructor must run first, because it finds the buttons
 * that BindTo and Dispose use later. BindTo turns each button's click stream into a call to
 * CalculatorActionCommand, passing the name of an enum member. It keeps all of these subscriptions
 * in a single CompositeDisposable, and Dispose ends them before it releases the button wrappers.
 */
using System;
using System.Reactive.Disposables;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Widget;
using Calculator2.Core;
using Calculator2.Domain.Calculator;
using Calculator2.Views.MainPage.Calculators.Functions;

namespace Calculator2.Droid.Views.MainPage.Calculators.Programmer.Functions
{
    internal sealed class ProgrammerFunctionsView : FrameLayout
    {
        /// <summary>
        /// This is the (Context, IAttributeSet) constructor, the one Android calls when it creates
        /// the view from XML. All setup is done here, so the view has its buttons before BindTo is
        /// called.
        /// </summary>
        public ProgrammerFunctionsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflates the layout with this view as its root. The button lookups below search the
            // inflated children, so this call has to come before them.
            Inflate(Context, Resource.Layout.ProgrammerFunctionsFragment, this);

            // FindViewById returns null when an id is not in the layout. The layout therefore has
            // to contain every id looked up here, because the label and Dispose code below call
            // members on these buttons without a null check.
            _shiftLeftButton = FindViewById<Button>(Resource.Id.shiftLeftButton);
            _shiftRightButton = FindViewById<Button>(Resource.Id.shiftRightButton);
            _rotateLeftButton = FindViewById<Button>(Resource.Id.rotateLeftButton);
            _rotateRightButton = FindViewById<Button>(Resource.Id.rotateRightButton);
            _answerButton = FindViewById<Button>(Resource.Id.answerButton);
            _randomButton = FindViewById<Button>(Resource.Id.randomButton);
            _absoluteButton = FindViewById<Button>(Resource.Id.absoluteButton);
            _moduloButton = FindViewById<Button>(Resource.Id.moduloButton);
            _combinationButton = FindViewById<Button>(Resource.Id.combinationButton);
            _permutationButton = FindViewById<Button>(Resource.Id.permutationButton);
            _factorialButton = FindViewById<Button>(Resource.Id.factorialButton);
            _percentageButton = FindViewById<Button>(Resource.Id.percentageButton);
            _squareButton = FindViewById<Button>(Resource.Id.squareButton);
            _cubeButton = FindViewById<Button>(Resource.Id.cubeButton);
            _exponentiateButton = FindViewById<Button>(Resource.Id.exponentiateButton);
            _logXButton = FindViewById<Button>(Resource.Id.logXButton);
            _twoToThePowerButton = FindViewById<Button>(Resource.Id.twoToThePowerButton);
            _eightToThePowerButton = FindViewById<Button>(Resource.Id.eightToThePowerButton);
            _tenToThePowerButton = FindViewById<Button>(Resource.Id.tenToThePowerButton);
            _sixteenToThePowerButton = FindViewById<Button>(Resource.Id.sixteenToThePowerButton);
            _logarithm2Button = FindViewById<Button>(Resource.Id.logarithm2Button);
            _logarithm8Button = FindViewById<Button>(Resource.Id.logarithm8Button);
            _logarithm10Button = FindViewById<Button>(Resource.Id.logarithm10Button);
            _logarithm16Button = FindViewById<Button>(Resource.Id.logarithm16Button);

            // Html.FromHtml turns the markup into spanned text that replaces the button's plain
            // label. Here the small n is raised and the small r is lowered around C, giving the
            // usual nCr notation.
            _combinationButton.TextFormatted = Html.FromHtml("<sup><small>n</small></sup>C<sub><small>r</small></sub>");
            _permutationButton.TextFormatted = Html.FromHtml("<sup><small>n</small></sup>P<sub><small>r</small></sub>");
            // This follows the same pattern. x gets a small raised 2, so the key reads as x
            // squared; the cube and x-to-the-n keys below work the same way.
            _squareButton.TextFormatted = Html.FromHtml("x<sup><small>2</small>");
            _cubeButton.TextFormatted = Html.FromHtml("x<sup><small>3</small>");
            _exponentiateButton.TextFormatted = Html.FromHtml("x<sup><small>n</small>");
            // Lowered text is used for the log bases. Here it is x, and the fixed bases 2, 8, 10
            // and 16 follow below.
            _logXButton.TextFormatted = Html.FromHtml("log<sub><small>x</small></sub>");
            _twoToThePowerButton.TextFormatted = Html.FromHtml("2<sup><small>n</small></sup>");
            _eightToThePowerButton.TextFormatted = Html.FromHtml("8<sup><small>n</small></sup>");
            _tenToThePowerButton.TextFormatted = Html.FromHtml("10<sup><small>n</small></sup>");
            _sixteenToThePowerButton.TextFormatted = Html.FromHtml("16<sup><small>n</small></sup>");
            _logarithm2Button.TextFormatted = Html.FromHtml("log<sub><small>2</small></sub>");
            _logarithm8Button.TextFormatted = Html.FromHtml("log<sub><small>8</small></sub>");
            _logarithm10Button.TextFormatted = Html.FromHtml("log<sub><small>10</small></sub>");
            _logarithm16Button.TextFormatted = Html.FromHtml("log<sub><small>16</small></sub>");
        }

        /// <summary>
        /// Connects every button to the view model. Each click sends the ToString of an Operator,
        /// FunctionId or CalculatorActionId member, which is the member's name, so a shift-left
        /// click passes "ShiftLeft". The command therefore gets only a name string and not the enum
        /// type it came from. The handlers capture viewModel, so they act on whatever view model
        /// was passed here.
        /// </summary>
        public void BindTo(FunctionsViewModel viewModel)
        {
            // Each Subscribe result goes into this one collection, so a single Dispose call
            // cancels every click subscription together.
            _subscriptions = new CompositeDisposable
            {
                _shiftLeftButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.ShiftLeft.ToString())),
                _shiftRightButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.ShiftRight.ToString())),
                _rotateLeftButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.RotateLeft.ToString())),
                _rotateRightButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.RotateRight.ToString())),
                _answerButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Answer.ToString())),
                _squareButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.Square.ToString())),
                _cubeButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.Cube.ToString())),
                _factorialButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.Factorial.ToString())),
                _combinationButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Combination.ToString())),
                _permutationButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Permutation.ToString())),
                _exponentiateButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Exponentiate.ToString())),
                _logXButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.LogX.ToString())),
                _randomButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Random.ToString())),
                _percentageButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Percentage.ToString())),
                _moduloButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(Operator.Modulo.ToString())),
                _absoluteButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.Absolute.ToString())),
                _twoToThePowerButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.TwoToThePower.ToString())),
                _eightToThePowerButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.EightToThePower.ToString())),
                _tenToThePowerButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.TenToThePower.ToString())),
                _sixteenToThePowerButton.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.SixteenToThePower.ToString())),
                _logarithm2Button.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.Logarithm2.ToString())),
                _logarithm8Button.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.Logarithm8.ToString())),
                _logarithm10Button.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.Logarithm10.ToString())),
                _logarithm16Button.ObserveClick().Subscribe(_ => viewModel.CalculatorActionCommand.Execute(FunctionId.Logarithm16.ToString()))
            };
        }


        /// <summary>
        /// disposing is true on an explicit Dispose and false when called from a finalizer. The
        /// managed subscriptions and button wrappers are released only in the explicit case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null-conditional covers a view that is disposed before BindTo has set
                // _subscriptions. The subscriptions are ended first, so no click handler is left
                // attached to a button whose wrapper is released in the lines below.
                _subscriptions?.Dispose();

                // Releases the managed wrapper of each button found in the constructor, one call
                // per field. A new button field has to be added here as well as in the constructor
                // and BindTo.
                _absoluteButton.Dispose();
                _answerButton.Dispose();
                _combinationButton.Dispose();
                _cubeButton.Dispose();
                _eightToThePowerButton.Dispose();
                _exponentiateButton.Dispose();
                _factorialButton.Dispose();
                _logarithm10Button.Dispose();
                _logarithm16Button.Dispose();
                _logarithm2Button.Dispose();
                _logarithm8Button.Dispose();
                _logXButton.Dispose();
                _moduloButton.Dispose();
                _percentageButton.Dispose();
                _permutationButton.Dispose();
                _randomButton.Dispose();
                _rotateLeftButton.Dispose();
                _rotateRightButton.Dispose();
                _shiftLeftButton.Dispose();
                _shiftRightButton.Dispose();
                _sixteenToThePowerButton.Dispose();
                _squareButton.Dispose();
                _tenToThePowerButton.Dispose();
                _twoToThePowerButton.Dispose();
            }

            // The base class then releases this view's own wrapper. This runs last, after the
            // children and subscriptions have been handled above.
            base.Dispose(disposing);
        }

        /// <summary>
        /// These fields are readonly and are assigned only in the constructor, from FindViewById.
        /// Each one stands for one key in the layout.
        /// </summary>
        private readonly Button _absoluteButton, _answerButton, _combinationButton, _cubeButton, _eightToThePowerButton, _exponentiateButton, _factorialButton, _logarithm10Button, _logarithm16Button, _logarithm2Button, _logarithm8Button, _logXButton, _moduloButton, _percentageButton, _permutationButton, _randomButton, _rotateLeftButton, _rotateRightButton, _shiftLeftButton, _shiftRightButton, _sixteenToThePowerButton, _squareButton, _tenToThePowerButton, _twoToThePowerButton;
        /// <summary>
        /// This field is null until BindTo runs. After that it holds the CompositeDisposable of all
        /// click subscriptions, which Dispose ends.
        /// </summary>
        private IDisposable _subscriptions;
    }
}
