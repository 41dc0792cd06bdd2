/*
 * Builds the scientific-functions button panel for the Android calculator and routes each tap to a
 * view model as a command parameter. The constructor inflates the layout into this view, finds
 * every button by resource id and gives some of them HTML-formatted labels with superscripts or
 * subscripts. BindTo then subscribes to each button's clicks and keeps all subscriptions in one
 * disposable, so call it after construction. Dispose releases those subscriptions first and then
 * every button wrapper. The state shared between these steps is the set of button fields and the
 * subscription container.
 */
#pragma warning disable CS1591

namespace Calculator2.Droid.Views.MainPage.Calculators.Scientific.Functions
{
	using Calculator2.Views.MainPage.Calculators.Functions;
	using Calculator2.Views.MainPage.Calculators.Scientific;
	using Domain.Calculator;
	using Domain.Constants;
	using global::Android.Content;
	using global::Android.Text;
	using global::Android.Util;
	using global::Android.Widget;
	using System;
	using System.Reactive.Disposables;

	using static global::Android.Views.View;

	/// <summary>
	/// A FrameLayout subclass with the (Context, IAttributeSet) constructor, which is the signature
	/// Android uses when it creates a custom view from an XML layout. Every button it shows comes
	/// from the inflated layout rather than being built in code.
	/// </summary>
	internal sealed class ScientificFunctionsView : FrameLayout
	{
		#region Private Fields

		/// <summary>
		/// There is one field per button in the layout. Each is assigned once in the constructor
		/// from FindViewById and disposed in Dispose, so a new button needs a field, a lookup, a
		/// click subscription in BindTo and a Dispose call.
		/// </summary>
		private readonly Button _absoluteButton;
		private readonly Button _acosButton;
		private readonly Button _acosecButton;
		private readonly Button _acosechButton;
		private readonly Button _acoshButton;
		private readonly Button _acotButton;
		private readonly Button _acothButton;
		private readonly Button _answerButton;
		private readonly Button _asecButton;
		private readonly Button _asechButton;
		private readonly Button _asinButton;
		private readonly Button _asinhButton;
		private readonly Button _atanButton;
		private readonly Button _atanhButton;
		private readonly Button _ceilButton;
		private readonly Button _combinationButton;
		private readonly Button _cosecButton;
		private readonly Button _cosechButton;
		private readonly Button _coshButton;
		private readonly Button _cotButton;
		private readonly Button _cothButton;
		private readonly Button _cubeButton;
		private readonly Button _cubeRootButton;
		private readonly Button _degreesToRadiansButton;
		private readonly Button _eightToThePowerButton;
		private readonly Button _eulersNumberButton;
		private readonly Button _exponentialButton;
		private readonly Button _factorialButton;
		private readonly Button _fixedPointToScientificButton;
		private readonly Button _floorButton;
		private readonly Button _fractionalPartButton;
		private readonly Button _logarithm10Button;
		private readonly Button _logarithm16Button;
		private readonly Button _logarithm2Button;
		private readonly Button _logarithm8Button;
		private readonly Button _logXButton;
		private readonly Button _moduloButton;
		private readonly Button _naturalLogarithmButton;
		private readonly Button _nthRootButton;
		private readonly Button _percentageButton;
		private readonly Button _permutationButton;
		private readonly Button _piButton;
		private readonly Button _radiansToDegreesButton;
		private readonly Button _randomButton;
		private readonly Button _reciprocalButton;
		private readonly Button _secButton;
		private readonly Button _sechButton;
		private readonly Button _sinhButton;
		private readonly Button _sixteenToThePowerButton;
		private readonly Button _tanhButton;
		private readonly Button _tenToThePowerButton;
		private readonly Button _twoToThePowerButton;

		#endregion Private Fields

		#region Private Fields

		/// <summary>
		/// Holds the CompositeDisposable built by BindTo. It stays null until BindTo runs, which is
		/// why Dispose reaches it through the null-conditional operator.
		/// </summary>
		private IDisposable _subscriptions;

		#endregion Private Fields

		#region Public Constructors

		/// <summary>
		/// Only this constructor exists, so the view is meant to be created by layout inflation
		/// with attributes. Without it Android could not instantiate the view from XML.
		/// </summary>
		public ScientificFunctionsView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			// Inflate with this view as the root attaches the layout's children directly to this
			// FrameLayout. That is what lets the FindViewById calls below find the buttons, so
			// this call must come before any lookup.
			Inflate(this.Context, Resource.Layout.l_functions_scientific, this);

			// Each lookup pairs a field with a resource id in the scientific layout. FindViewById
			// returns null when an id is absent, and the later TextFormatted assignments,
			// subscriptions and Dispose calls would then throw. Keep the ids in step with the
			// layout file. The degree and radian lookups use singular id names that differ from
			// their plural field names.
			_answerButton = this.FindViewById<Button>(Resource.Id.functions_scientific_answerButton);
			_factorialButton = this.FindViewById<Button>(Resource.Id.functions_scientific_factorialButton);
			_combinationButton = this.FindViewById<Button>(Resource.Id.functions_scientific_combinationButton);
			_permutationButton = this.FindViewById<Button>(Resource.Id.functions_scientific_permutationButton);
			_naturalLogarithmButton = this.FindViewById<Button>(Resource.Id.functions_scientific_naturalLogarithmButton);
			_logXButton = this.FindViewById<Button>(Resource.Id.functions_scientific_logXButton);
			_randomButton = this.FindViewById<Button>(Resource.Id.functions_scientific_randomButton);
			_percentageButton = this.FindViewById<Button>(Resource.Id.functions_scientific_percentageButton);
			_exponentialButton = this.FindViewById<Button>(Resource.Id.functions_scientific_exponentialButton);
			_cubeButton = this.FindViewById<Button>(Resource.Id.functions_scientific_cubeButton);
			_cubeRootButton = this.FindViewById<Button>(Resource.Id.functions_scientific_cubeRootButton);
			_nthRootButton = this.FindViewById<Button>(Resource.Id.functions_scientific_nthRootButton);
			_reciprocalButton = this.FindViewById<Button>(Resource.Id.functions_scientific_reciprocalButton);
			_asinButton = this.FindViewById<Button>(Resource.Id.functions_scientific_asinButton);
			_sinhButton = this.FindViewById<Button>(Resource.Id.functions_scientific_sinhButton);
			_asinhButton = this.FindViewById<Button>(Resource.Id.functions_scientific_asinhButton);
			_piButton = this.FindViewById<Button>(Resource.Id.functions_scientific_piButton);
			_acosButton = this.FindViewById<Button>(Resource.Id.functions_scientific_acosButton);
			_coshButton = this.FindViewById<Button>(Resource.Id.functions_scientific_coshButton);
			_acoshButton = this.FindViewById<Button>(Resource.Id.functions_scientific_acoshButton);
			_eulersNumberButton = this.FindViewById<Button>(Resource.Id.functions_scientific_eulersNumberButton);
			_atanButton = this.FindViewById<Button>(Resource.Id.functions_scientific_atanButton);
			_tanhButton = this.FindViewById<Button>(Resource.Id.functions_scientific_tanhButton);
			_atanhButton = this.FindViewById<Button>(Resource.Id.functions_scientific_atanhButton);
			_cosecButton = this.FindViewById<Button>(Resource.Id.functions_scientific_cosecButton);
			_acosecButton = this.FindViewById<Button>(Resource.Id.functions_scientific_acosecButton);
			_cosechButton = this.FindViewById<Button>(Resource.Id.functions_scientific_cosechButton);
			_acosechButton = this.FindViewById<Button>(Resource.Id.functions_scientific_acosechButton);
			_secButton = this.FindViewById<Button>(Resource.Id.functions_scientific_secButton);
			_asecButton = this.FindViewById<Button>(Resource.Id.functions_scientific_asecButton);
			_sechButton = this.FindViewById<Button>(Resource.Id.functions_scientific_sechButton);
			_asechButton = this.FindViewById<Button>(Resource.Id.functions_scientific_asechButton);
			_cotButton = this.FindViewById<Button>(Resource.Id.functions_scientific_cotButton);
			_acotButton = this.FindViewById<Button>(Resource.Id.functions_scientific_acotButton);
			_cothButton = this.FindViewById<Button>(Resource.Id.functions_scientific_cothButton);
			_acothButton = this.FindViewById<Button>(Resource.Id.functions_scientific_acothButton);
			// The fixed-point-to-scientific button is found like the others. In BindTo it is wired
			// to its own command rather than to the shared calculator action command.
			_fixedPointToScientificButton = this.FindViewById<Button>(Resource.Id.functions_scientific_fixedPointToScientificButton);
			_degreesToRadiansButton = this.FindViewById<Button>(Resource.Id.functions_scientific_degreeToRadianButton);
			_radiansToDegreesButton = this.FindViewById<Button>(Resource.Id.functions_scientific_radianToDegreeButton);
			_moduloButton = this.FindViewById<Button>(Resource.Id.functions_scientific_moduloButton);
			_ceilButton = this.FindViewById<Button>(Resource.Id.functions_scientific_ceilButton);
			_floorButton = this.FindViewById<Button>(Resource.Id.functions_scientific_floorButton);
			_absoluteButton = this.FindViewById<Button>(Resource.Id.functions_scientific_absoluteButton);
			_fractionalPartButton = this.FindViewById<Button>(Resource.Id.functions_scientific_fractionalPartButton);
			_twoToThePowerButton = this.FindViewById<Button>(Resource.Id.functions_scientific_twoToThePowerButton);
			_eightToThePowerButton = this.FindViewById<Button>(Resource.Id.functions_scientific_eightToThePowerButton);
			_tenToThePowerButton = this.FindViewById<Button>(Resource.Id.functions_scientific_tenToThePowerButton);
			_sixteenToThePowerButton = this.FindViewById<Button>(Resource.Id.functions_scientific_sixteenToThePowerButton);
			_logarithm2Button = this.FindViewById<Button>(Resource.Id.functions_scientific_logarithm2Button);
			_logarithm8Button = this.FindViewById<Button>(Resource.Id.functions_scientific_logarithm8Button);
			_logarithm10Button = this.FindViewById<Button>(Resource.Id.functions_scientific_logarithm10Button);
			_logarithm16Button = this.FindViewById<Button>(Resource.Id.functions_scientific_logarithm16Button);

			// Buttons whose symbol needs raised or lowered text get a Spanned label from
			// Html.FromHtml, where sup and sub move the text and small shrinks it. For example,
			// the combination label renders a small raised n, a C and a small lowered r. Buttons
			// not listed here keep the text set in the layout.
			_combinationButton.TextFormatted = Html.FromHtml("<sup><small>n</small></sup>C<sub><small>r</small></sub>");
			_permutationButton.TextFormatted = Html.FromHtml("<sup><small>n</small></sup>P<sub><small>r</small></sub>");
			_logXButton.TextFormatted = Html.FromHtml("log<sub><small>x</small></sub>");
			_exponentialButton.TextFormatted = Html.FromHtml("e<sup><small>n</small></sup>");
			_cubeButton.TextFormatted = Html.FromHtml("x<sup><small>3</small></sup>");
			// The cube root and nth root labels put the index before the radical sign, as a small
			// raised 3 or n.
			_cubeRootButton.TextFormatted = Html.FromHtml("<sup><small>3</small></sup>√");
			_nthRootButton.TextFormatted = Html.FromHtml("<sup><small>n</small></sup>√");
			// A raised -1 marks the reciprocal and every inverse function label. The inverse
			// trigonometric and hyperbolic buttons therefore read like sin with a -1 exponent
			// rather than asin.
			_reciprocalButton.TextFormatted = Html.FromHtml("x<sup><small>-1</small></sup>");
			_asinButton.TextFormatted = Html.FromHtml("sin<sup><small>-1</small></sup>");
			_asinhButton.TextFormatted = Html.FromHtml("sinh<sup><small>-1</small></sup>");
			_acosButton.TextFormatted = Html.FromHtml("cos<sup><small>-1</small></sup>");
			_acoshButton.TextFormatted = Html.FromHtml("cosh<sup><small>-1</small></sup>");
			_atanButton.TextFormatted = Html.FromHtml("tan<sup><small>-1</small></sup>");
			_atanhButton.TextFormatted = Html.FromHtml("tanh<sup><small>-1</small></sup>");
			_acosecButton.TextFormatted = Html.FromHtml("cosec<sup><small>-1</small></sup>");
			_acosechButton.TextFormatted = Html.FromHtml("cosech<sup><small>-1</small></sup>");
			_asecButton.TextFormatted = Html.FromHtml("sec<sup><small>-1</small></sup>");
			_asechButton.TextFormatted = Html.FromHtml("sech<sup><small>-1</small></sup>");
			_acotButton.TextFormatted = Html.FromHtml("cot<sup><small>-1</small></sup>");
			_acothButton.TextFormatted = Html.FromHtml("coth<sup><small>-1</small></sup>");
			// The power buttons raise n over the base, 2, 8, 10 or 16. The logarithm buttons below
			// lower the base under log, which matches the superscript and subscript convention of
			// the labels above.
			_twoToThePowerButton.TextFormatted = Html.FromHtml("2<sup><small>n</small></sup>");
			_eightToThePowerButton.TextFormatted = Html.FromHtml("8<sup><small>n</small></sup>");
			_tenToThePowerButton.TextFormatted = Html.FromHtml("10<sup><small>n</small></sup>");
			_sixteenToThePowerButton.TextFormatted = Html.FromHtml("16<sup><small>n</small></sup>");
			_logarithm2Button.TextFormatted = Html.FromHtml("log<sub><small>2</small></sub>");
			_logarithm8Button.TextFormatted = Html.FromHtml("log<sub><small>8</small></sub>");
			_logarithm10Button.TextFormatted = Html.FromHtml("log<sub><small>10</small></sub>");
			_logarithm16Button.TextFormatted = Html.FromHtml("log<sub><small>16</small></sub>");
		}

		#endregion Public Constructors

		#region Public Methods

		/// <summary>
		/// Connects every button to the given view model by subscribing to its ObserveClick stream.
		/// Each tap passes the ToString name of an enum member as the command parameter. For
		/// example, tapping the cube button runs CalculatorActionCommand.Execute("Cube"), and the
		/// combination button sends "Combination". Functions come from Core.FunctionId, two-operand
		/// operations from Core.Operator, and answer, random and percentage from
		/// CalculatorActionId. Pi and Euler's number go through ConstantCommand with a
		/// ConstantIdentifier name. The fixed-point-to-scientific button runs
		/// FixedPointToScientificCommand with a null parameter. Renaming any of those enum members
		/// changes the string the view model receives.
		/// </summary>
		public void BindTo(ScientificFunctionsViewModel viewModel)
		{
			// The collection initializer adds every subscription to one CompositeDisposable, so a
			// single Dispose call ends all click handling. Each handler lambda captures viewModel,
			// and the subscriptions keep that reference until they are disposed.
			_subscriptions = new CompositeDisposable
			{
				_answerButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Answer.ToString()); }),
				_factorialButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Factorial.ToString()); }),
				_combinationButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.Operator.Combination.ToString()); }),
				_permutationButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.Operator.Permutation.ToString()); }),
				_naturalLogarithmButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.NaturalLogarithm.ToString()); }),
				_logXButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.Operator.LogX.ToString()); }),
				_randomButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Random.ToString()); }),
				_percentageButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(CalculatorActionId.Percentage.ToString()); }),
				_exponentialButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Exponential.ToString()); }),
				_cubeButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Cube.ToString()); }),
				_cubeRootButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.CubeRoot.ToString()); }),
				_nthRootButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.Operator.NthRoot.ToString()); }),
				_reciprocalButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Reciprocal.ToString()); }),
				_asinButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Asin.ToString()); }),
				_sinhButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Sinh.ToString()); }),
				_asinhButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Asinh.ToString()); }),
				_piButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.ConstantCommand.Execute(ConstantIdentifier.Pi.ToString()); }),
				_acosButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Acos.ToString()); }),
				_coshButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Cosh.ToString()); }),
				_acoshButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Acosh.ToString()); }),
				_eulersNumberButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.ConstantCommand.Execute(ConstantIdentifier.EulersNumber.ToString()); }),
				_atanButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Atan.ToString()); }),
				_tanhButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Tanh.ToString()); }),
				_atanhButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Atanh.ToString()); }),
				_cosecButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Cosec.ToString()); }),
				_acosecButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Acosec.ToString()); }),
				_cosechButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Cosech.ToString()); }),
				_acosechButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Acosech.ToString()); }),
				_secButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Sec.ToString()); }),
				_asecButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Asec.ToString()); }),
				_sechButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Sech.ToString()); }),
				_asechButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Asech.ToString()); }),
				_cotButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Cot.ToString()); }),
				_acotButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Acot.ToString()); }),
				_cothButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Coth.ToString()); }),
				_acothButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Acoth.ToString()); }),
				_fixedPointToScientificButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.FixedPointToScientificCommand.Execute(null); }),
				_degreesToRadiansButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.DegreesToRadians.ToString()); }),
				_radiansToDegreesButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.RadiansToDegrees.ToString()); }),
				_moduloButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.Operator.Modulo.ToString()); }),
				_ceilButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Ceil.ToString()); }),
				_floorButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Floor.ToString()); }),
				_absoluteButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Absolute.ToString()); }),
				_fractionalPartButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.FractionalPart.ToString()); }),
				_twoToThePowerButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.TwoToThePower.ToString()); }),
				_eightToThePowerButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.EightToThePower.ToString()); }),
				_tenToThePowerButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.TenToThePower.ToString()); }),
				_sixteenToThePowerButton
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.SixteenToThePower.ToString()); }),
				_logarithm2Button
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Logarithm2.ToString()); }),
				_logarithm8Button
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Logarithm8.ToString()); }),
				_logarithm10Button
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Logarithm10.ToString()); }),
				_logarithm16Button
					.ObserveClick()
					.Subscribe(_ => { viewModel.CalculatorActionCommand.Execute(Core.FunctionId.Logarithm16.ToString()); }),
			};
		}

		#endregion Public Methods

		#region Protected Methods

		/// <summary>
		/// Follows the standard dispose pattern for a view that owns managed wrappers around its
		/// child buttons.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The subscriptions and buttons are released only when disposing is true, meaning
			// Dispose was called explicitly rather than from a finalizer. A finalizer must not
			// touch other managed objects that may already have been finalized.
			if (disposing)
			{
				// Subscriptions are disposed before the buttons so that no click handler is still
				// attached while the button objects are being released. The null-conditional
				// covers a view that was never bound.
				_subscriptions?.Dispose();

				// Every button field obtained in the constructor is disposed here, releasing this
				// view's managed wrapper for each child button. A button added to the class needs
				// a matching line so its wrapper is released too.
				_absoluteButton.Dispose();
				_acosButton.Dispose();
				_acosecButton.Dispose();
				_acosechButton.Dispose();
				_acoshButton.Dispose();
				_acotButton.Dispose();
				_acothButton.Dispose();
				_answerButton.Dispose();
				_asecButton.Dispose();
				_asechButton.Dispose();
				_asinButton.Dispose();
				_asinhButton.Dispose();
				_atanButton.Dispose();
				_atanhButton.Dispose();
				_ceilButton.Dispose();
				_combinationButton.Dispose();
				_cosecButton.Dispose();
				_cosechButton.Dispose();
				_coshButton.Dispose();
				_cotButton.Dispose();
				_cothButton.Dispose();
				_cubeButton.Dispose();
				_cubeRootButton.Dispose();
				_degreesToRadiansButton.Dispose();
				_eightToThePowerButton.Dispose();
				_eulersNumberButton.Dispose();
				_exponentialButton.Dispose();
				_factorialButton.Dispose();
				_fixedPointToScientificButton.Dispose();
				_floorButton.Dispose();
				_fractionalPartButton.Dispose();
				_logarithm10Button.Dispose();
				_logarithm16Button.Dispose();
				_logarithm2Button.Dispose();
				_logarithm8Button.Dispose();
				_logXButton.Dispose();
				_moduloButton.Dispose();
				_naturalLogarithmButton.Dispose();
				_nthRootButton.Dispose();
				_percentageButton.Dispose();
				_permutationButton.Dispose();
				_piButton.Dispose();
				_radiansToDegreesButton.Dispose();
				_randomButton.Dispose();
				_reciprocalButton.Dispose();
				_secButton.Dispose();
				_sechButton.Dispose();
				_sinhButton.Dispose();
				_sixteenToThePowerButton.Dispose();
				_tanhButton.Dispose();
				_tenToThePowerButton.Dispose();
				_twoToThePowerButton.Dispose();
			}

			// The base call runs whether or not disposing is true, so the FrameLayout's own
			// cleanup always happens after the fields are released.
			base.Dispose(disposing);
		}

		#endregion Protected Methods
	}
}
