/*
 * Runs an immutable calculator state machine: each key action returns a CalculatorFromDependencies
 * delegate that, once invoked with the dependencies, builds a new Calculator and leaves the
 * current one unchanged. State is split among the pending expression (BracketCalculation), the
 * text of the number being typed (NumberConstructor), the value restored on clear (InitialValue)
 * and the last click type. The last click type decides whether the next key appends digits, starts
 * a new number, replaces an operator or first inserts an implicit multiplication. Many actions
 * first call ResetIfLastClickIsEquals and AddImplicitMultiplicationWhenLastClickIsDisplayModifier,
 * and those calls must run before the action's own step.
 */
using System;
using System.Globalization;
using System.Linq;
using Calculator2.Core.Calculations;

namespace Calculator2.Core
{
    public sealed class Calculator<T>
    {
        /// <summary>
        /// Decides how the next input is read: DisplayAppender and SubsequentDisplayClear mean
        /// digit entry goes on, Operator means another operator replaces the pending one, and
        /// Equals means the next action starts from the shown result.
        /// </summary>
        private readonly ClickType _lastClick;

        internal Calculator(
            T initialValue,
            BracketCalculation<T> calculation,
            NumberConstructor<T> numberConstructor,
            ClickType lastClick = ClickType.Default)
        {
            InitialValue = initialValue;
            Calculation = calculation;
            NumberConstructor = numberConstructor;
            _lastClick = lastClick;
        }

        /// <summary>
        /// Value that Clear, ClearError and most entry resets fall back to. It is carried unchanged
        /// into every new instance.
        /// </summary>
        internal T InitialValue { get; }

        internal BracketCalculation<T> Calculation { get; }

        internal NumberConstructor<T> NumberConstructor { get; }

        public string ResultSymbol => Calculation.ResultSymbol;

        public T Value => Calculation.ResultValue;

        public NumberBase NumberBase => NumberConstructor.Base;

        /// <summary>
        /// After Equals the expression shows only the result followed by " = ". After a display
        /// modifier, such as a post function or a closed bracket, the result symbol is appended
        /// because it is not yet part of the calculation's own expression.
        /// </summary>
        public string Expression
        {
            get
            {
                switch (_lastClick)
                {
                    case ClickType.Equals:
                        return ResultSymbol + " = ";
                    case ClickType.DisplayModifier:
                        return Calculation.Expression + ResultSymbol;
                    default:
                        return Calculation.Expression;
                }
            }
        }

        public bool HasTwoArgumentFunction => Calculation.HasTwoArgumentFunction;

        /// <summary>
        /// Builds a fresh calculator in which both the calculation and the digit entry start from
        /// initialValue in the given base. Clear reuses it, so a cleared calculator matches a new
        /// one.
        /// </summary>
        public static CalculatorFromDependencies<T> ACalculator(T initialValue, NumberBase numberBase = NumberBase.Decimal) =>
            new CalculatorFromDependencies<T>(dependencies =>
            {
                var initialFormattedValue = dependencies.Format(initialValue);
                var calculation = BracketCalculation<T>.From(initialValue, initialFormattedValue);
                var numberConstructor = NumberConstructor<T>.ANumberConstructor(initialValue, numberBase)(dependencies);
                return new Calculator<T>(initialValue, calculation, numberConstructor);
            });

        /// <summary>
        /// Takes the number constructor as an unevaluated delegate so callers can pass a Copy(...)
        /// result directly; it is only evaluated with the same dependencies that build the
        /// calculator.
        /// </summary>
        private static CalculatorFromDependencies<T> ACalculator(
            T initialValue,
            BracketCalculation<T> calculation,
            NumberConstructorFromDependencies<T> numberConstructor,
            ClickType lastClick = ClickType.Default) =>
            new CalculatorFromDependencies<T>(dependencies =>
            {
                return new Calculator<T>(initialValue, calculation, numberConstructor(dependencies), lastClick);
            });

        /// <summary>
        /// While digits are being typed, the entry text itself is formatted, so partial input such
        /// as a trailing separator is kept as typed; otherwise the calculation's result value is
        /// formatted.
        /// </summary>
        public string Display(Format<T> format, InvariantFormat invariantFormat) =>
            _lastClick == ClickType.DisplayAppender
                ? invariantFormat(NumberConstructor.Number)
                : format(Calculation.ResultValue);

        /// <summary>
        /// Puts value in place of the current result, and the digit entry moves to the same value.
        /// With subsequentActionAppending set, the click becomes SubsequentDisplayClear, so a later
        /// digit key or Backspace edits this number instead of starting a new one.
        /// </summary>
        public CalculatorFromDependencies<T> ReplaceNumber(T value, bool subsequentActionAppending = false, string symbol = null) =>
            new CalculatorFromDependencies<T>(dependencies =>
            {
                symbol = symbol ?? dependencies.Format(value);
                var calculation = Calculation.ChangeResult(value, symbol);
                var numberConstructor = NumberConstructor.Copy(value);
                var lastClick = subsequentActionAppending
                    ? ClickType.SubsequentDisplayClear
                    : ClickType.FirstDisplayClear;
                return ACalculator(InitialValue, calculation, numberConstructor, lastClick)(dependencies);
            });

        /// <summary>
        /// Outside digit entry, Backspace clears only the current entry, the same as ClearError.
        /// </summary>
        public CalculatorFromDependencies<T> Backspace() =>
            _lastClick != ClickType.DisplayAppender && _lastClick != ClickType.SubsequentDisplayClear
                ? ClearError()
                : new CalculatorFromDependencies<T>(dependencies =>
                {
                    bool replacedWithDefault;
                    var numberConstructor = NumberConstructor.Backspace(InitialValue, out replacedWithDefault)(dependencies);
                    // A backspace that leaves the text unchanged (for example an unparsable
                    // result) returns this instance untouched, unless the text was replaced by the
                    // initial value ('1' on a start value of 1), which must still reset below.
                    if (!replacedWithDefault && NumberConstructor.Number == numberConstructor.Number)
                    {
                        return this;
                    }

                    var calculation = Calculation.ChangeResult(numberConstructor.Value, dependencies.Format(numberConstructor.Value));
                    // Deleting the last remaining digit resets to the initial value and drops the
                    // click type back to Default; otherwise digit entry goes on.
                    var lastClick = replacedWithDefault ? ClickType.Default : ClickType.DisplayAppender;
                    return new Calculator<T>(InitialValue, calculation, numberConstructor, lastClick);
                });

        /// <summary>
        /// Resets the current entry and result to InitialValue while the rest of the pending
        /// calculation stays in place. The click type returns to Default.
        /// </summary>
        public CalculatorFromDependencies<T> ClearError() =>
            new CalculatorFromDependencies<T>(dependencies =>
            {
                var numberConstructor = NumberConstructor.Copy(InitialValue)(dependencies);
                var calculation = Calculation.ChangeResult(numberConstructor.Value, dependencies.Format(numberConstructor.Value));
                return new Calculator<T>(InitialValue, calculation, numberConstructor);
            });

        public CalculatorFromDependencies<T> Clear() => ACalculator(InitialValue, NumberBase);

        /// <summary>
        /// The result is reset first if the last click was Equals. The percentage is then applied
        /// with the current Value, and the entry is reset so that the next digit starts a new
        /// number.
        /// </summary>
        public CalculatorFromDependencies<T> Percentage() =>
            new CalculatorFromDependencies<T>(dependencies =>
            {
                var calculator = ResetIfLastClickIsEquals()(dependencies);
                var calculation = calculator.Calculation.ApplyPercentage(Value)(dependencies);
                var numberConstructor = calculator.NumberConstructor.Copy(InitialValue)(dependencies);
                return new Calculator<T>(InitialValue, calculation, numberConstructor, ClickType.DisplayModifier);
            });

        /// <summary>
        /// Inserts a complete value, such as a parsed string. The click is set to DisplayModifier
        /// and the entry is not replaced, so a following digit key inserts an implicit
        /// multiplication and begins a new number.
        /// </summary>
        public CalculatorFromDependencies<T> Number(T value, string symbol = null) =>
            new CalculatorFromDependencies<T>(dependencies =>
            {
                symbol = symbol ?? dependencies.Format(value);
                var intermediateCalculator = AddImplicitMultiplicationWhenLastClickIsDisplayModifier()(dependencies);
                var calculation = intermediateCalculator.Calculation.ChangeResult(value, symbol);
                return new Calculator<T>(InitialValue, calculation, intermediateCalculator.NumberConstructor, ClickType.DisplayModifier);
            });

        /// <summary>
        /// If number cannot be parsed in the given base and culture, this calculator is returned
        /// unchanged and the input is dropped.
        /// </summary>
        public CalculatorFromDependencies<T> NumberString(
            string number,
            string symbol = null,
            NumberBase numberBase = NumberBase.Decimal,
            CultureInfo cultureInfo = null) =>
            new CalculatorFromDependencies<T>(dependencies =>
            {
                T value;
                return dependencies.TryParse(number, out value, numberBase, cultureInfo)
                            ? Number(value, symbol)(dependencies)
                            : this;
            });

        /// <summary>
        /// Temporarily switches entry to hexadecimal so the key is read in base 16, applies it
        /// through CalculatorKey, and then switches back to the base saved beforehand. Each switch
        /// reformats the entry value in the new base.
        /// </summary>
        public CalculatorFromDependencies<T> AsciiKey(NumberKey numberKey) =>
            new CalculatorFromDependencies<T>(dependencies =>
            {
                var numberBase = NumberConstructor.Base;
                return SwitchNumberBase(NumberBase.Hexadecimal)(dependencies)
                    .CalculatorKey(numberKey)(dependencies)
                    .SwitchNumberBase(numberBase)(dependencies);
            });

        /// <summary>
        /// A key that does not continue digit entry starts a new number made only from that key. If
        /// the last click was a display modifier, an implicit multiplication is added first, so
        /// pressing 5 after a closed bracket gives "(…) × 5".
        /// </summary>
        public CalculatorFromDependencies<T> CalculatorKey(NumberKey numberKey) =>
            new CalculatorFromDependencies<T>(dependencies =>
            {
                if (_lastClick != ClickType.DisplayAppender && _lastClick != ClickType.SubsequentDisplayClear)
                {
                    var intermediateCalculator = AddImplicitMultiplicationWhenLastClickIsDisplayModifier()(dependencies);
                    var numberConstructor = NumberConstructor<T>.ANumberConstructor(numberKey, intermediateCalculator.NumberConstructor.Base)(dependencies);
                    var calculation = intermediateCalculator.Calculation.ChangeResult(numberConstructor.Value, dependencies.Format(numberConstructor.Value));
                    return new Calculator<T>(InitialValue, calculation, numberConstructor, ClickType.DisplayAppender);
                }

                // Append leaves the constructor unchanged when the extended text does not parse,
                // so an invalid key changes nothing but the click type.
                var newNumberConstructor = NumberConstructor.Append(numberKey)(dependencies);
                var newCalculation = Calculation.ChangeResult(newNumberConstructor.Value, dependencies.Format(newNumberConstructor.Value));
                return new Calculator<T>(InitialValue, newCalculation, newNumberConstructor, ClickType.DisplayAppender);
            });

        /// <summary>
        /// Negate during digit entry changes the sign of the typed text itself. Otherwise the
        /// function is either applied at once to the current result (post functions) or added to
        /// the calculation to wait for its argument.
        /// </summary>
        public CalculatorFromDependencies<T> Function(FunctionId functionId) =>
            new CalculatorFromDependencies<T>(dependencies =>
            {
                if (functionId == FunctionId.Negate && _lastClick == ClickType.DisplayAppender)
                {
                    var numberConstructor = NumberConstructor.Negate()(dependencies);
                    // Equal text means the negated text did not parse and TryCopy kept the old
                    // constructor, so the key has no effect.
                    if (numberConstructor.Number == NumberConstructor.Number)
                    {
                        return this;
                    }

                    var calculation = Calculation.ChangeResult(numberConstructor.Value, dependencies.Format(numberConstructor.Value));
                    return new Calculator<T>(InitialValue, calculation, numberConstructor, ClickType.DisplayAppender);
                }

                var calculator = ResetIfLastClickIsEquals()(dependencies);
                // A post function is evaluated straight away on the current result value. Its
                // symbol wraps the old result symbol, for example "5" becoming "5²", and the entry
                // is reset so that the next digit starts a new number.
                if (functionId.IsPostFunction())
                {
                    var newValue = dependencies.GetFunction(functionId)(calculator.Calculation.ResultValue);
                    var newResultSymbol = functionId.PostFunctionExpression(calculator.Calculation.ResultSymbol);
                    var postFunctionNumberConstructor = calculator.NumberConstructor.Copy(InitialValue)(dependencies);
                    var postFunctionCalculation = calculator.Calculation.ChangeResult(newValue, newResultSymbol);
                    return new Calculator<T>(InitialValue, postFunctionCalculation, postFunctionNumberConstructor, ClickType.DisplayModifier);
                }

                // A prefix function that follows a display modifier is multiplied implicitly, so
                // "2" followed by sin gives "2 × sin". The result symbol is then reset to the
                // plain formatted value.
                calculator = calculator.AddImplicitMultiplicationWhenLastClickIsDisplayModifier()(dependencies);
                var newCalculation = calculator.Calculation.AddFunction(functionId);
                newCalculation = ClearDisplaySymbol(newCalculation)(dependencies);
                return new Calculator<T>(InitialValue, newCalculation, calculator.NumberConstructor);
            });

        public CalculatorFromDependencies<T> Operator(Operator @operator) =>
            new CalculatorFromDependencies<T>(dependencies =>
            {
                var calculator = ResetIfLastClickIsEquals()(dependencies);
                // Two-argument functions always go through the implicit multiplication step and
                // reset the click to Default, so a following operator is never taken as a
                // replacement for them.
                if (@operator.IsTwoArgumentFunction())
                {
                    calculator = calculator.AddImplicitMultiplicationWhenLastClickIsDisplayModifier()(dependencies);
                    var twoArgumentCalculation = calculator.Calculation.AddTwoArgumentFunction(@operator);
                    var twoArgumentNumberConstructor = calculator.NumberConstructor.Copy(InitialValue)(dependencies);
                    return new Calculator<T>(InitialValue, twoArgumentCalculation, twoArgumentNumberConstructor);
                }

                // Two operators in a row replace the pending one instead of adding an empty
                // operand, so "5 + ×" becomes "5 ×". The check reads this instance's click;
                // ResetIfLastClickIsEquals leaves the click type unchanged.
                if (_lastClick == ClickType.Operator)
                {
                    var replaceOperatorCalculation = calculator.Calculation.ReplaceOperator(@operator)(dependencies);
                    var replaceOperatorNumberConstructor = calculator.NumberConstructor.Copy(InitialValue)(dependencies);
                    return new Calculator<T>(InitialValue, replaceOperatorCalculation, replaceOperatorNumberConstructor, ClickType.Operator);
                }

                var newCalculation = calculator.Calculation.AddOperator(@operator)(dependencies);
                var newNumberConstructor = calculator.NumberConstructor.Copy(InitialValue)(dependencies);

                return new Calculator<T>(InitialValue, newCalculation, newNumberConstructor, ClickType.Operator);
            });

        /// <summary>
        /// The calculation is executed and the entry is reset, and the Equals click makes the next
        /// action start from this result.
        /// </summary>
        public CalculatorFromDependencies<T> Equals() =>
            new CalculatorFromDependencies<T>(dependencies =>
            {
                // Equals does nothing while a two-argument function still waits for its arguments;
                // they are supplied through NextFunctionArgument.
                if (HasTwoArgumentFunction)
                {
                    return this;
                }

                // Right after an operator, the result symbol is reset to the formatted value
                // before the calculation is executed.
                var preCalculation = _lastClick == ClickType.Operator
                    ? ClearDisplaySymbol(Calculation)(dependencies)
                    : Calculation;
                var calculation = preCalculation.ExecuteCalculation()(dependencies);
                var numberConstructor = NumberConstructor.Copy(InitialValue)(dependencies);
                return new Calculator<T>(InitialValue, calculation, numberConstructor, ClickType.Equals);
            });

        /// <summary>
        /// A bracket opened after a display modifier is multiplied implicitly, so "2(" becomes "2 ×
        /// (". The entry is kept as it is.
        /// </summary>
        public CalculatorFromDependencies<T> OpenBracket() =>
            new CalculatorFromDependencies<T>(dependencies =>
            {
                var calculator = AddImplicitMultiplicationWhenLastClickIsDisplayModifier()(dependencies);
                var calculation = calculator.Calculation.AddBracket();
                calculation = ClearDisplaySymbol(calculation)(dependencies);
                return new Calculator<T>(InitialValue, calculation, calculator.NumberConstructor);
            });

        /// <summary>
        /// Does nothing when no bracket is open. Otherwise the innermost bracket is closed, its
        /// value becomes the result, and the click becomes DisplayModifier so that a following
        /// digit or bracket is multiplied implicitly.
        /// </summary>
        public CalculatorFromDependencies<T> CloseBracket() =>
            new CalculatorFromDependencies<T>(dependencies =>
            {
                if (!Calculation.IsCalculatingBracket)
                {
                    return this;
                }

                var calculation = Calculation.CloseBrackets(true)(dependencies);
                var numberConstructor = NumberConstructor.Copy(InitialValue)(dependencies);
                return new Calculator<T>(InitialValue, calculation, numberConstructor, ClickType.DisplayModifier);
            });

        /// <summary>
        /// Moves the calculation to the next argument of a two-argument function and resets the
        /// entry for that argument.
        /// </summary>
        public CalculatorFromDependencies<T> NextFunctionArgument() =>
            new CalculatorFromDependencies<T>(dependencies =>
            {
                var calculation = Calculation.NextFunctionArgument()(dependencies);
                var numberConstructor = NumberConstructor.Copy(InitialValue)(dependencies);
                return new Calculator<T>(InitialValue, calculation, numberConstructor);
            });

        /// <summary>
        /// After Equals, the result symbol is replaced by the plain formatted value so that the
        /// next step does not build on the previous expression text. The Equals click is kept, and
        /// the caller sets the new click type.
        /// </summary>
        public CalculatorFromDependencies<T> ResetIfLastClickIsEquals() =>
            new CalculatorFromDependencies<T>(dependencies => _lastClick == ClickType.Equals
                ? new Calculator<T>(
                    InitialValue,
                    ClearDisplaySymbol(Calculation)(dependencies),
                    NumberConstructor,
                    ClickType.Equals)
                : this);

        /// <summary>
        /// Only the entry is reformatted in the new base. The calculation and click type are kept,
        /// so digit entry can go on in the new base.
        /// </summary>
        public CalculatorFromDependencies<T> SwitchNumberBase(NumberBase numberBase) =>
            new CalculatorFromDependencies<T>(dependencies =>
                ACalculator(
                    InitialValue,
                    Calculation,
                    NumberConstructor.Copy(numberBase),
                    _lastClick)(dependencies));

        /// <summary>
        /// Keeps _lastClick on the returned instance, so callers can chain further steps and then
        /// set their own click type. The entry is reset because the implicit operator starts a new
        /// operand.
        /// </summary>
        private CalculatorFromDependencies<T> AddImplicitMultiplicationWhenLastClickIsDisplayModifier() =>
            new CalculatorFromDependencies<T>(dependencies =>
            {
                if (!_lastClick.IsDisplayNumberModifier())
                {
                    return this;
                }
                var calculation = Calculation.AddOperator(Calculator2.Core.Operator.ImplicitMultiply)(dependencies);
                var numberConstructor = NumberConstructor.Copy(InitialValue)(dependencies);
                return new Calculator<T>(InitialValue, calculation, numberConstructor, _lastClick);
            });

        /// <summary>
        /// Replaces the result symbol with the formatted result value and keeps the value itself.
        /// </summary>
        private static BracketCalculationFromDependencies<T> ClearDisplaySymbol(BracketCalculation<T> calculation) =>
            new BracketCalculationFromDependencies<T>(
                dependencies => calculation.ChangeResult(calculation.ResultValue, dependencies.Format(calculation.ResultValue)));
    }

    /// <summary>
    /// A click counts as modifying the displayed number only for DisplayAppender and
    /// DisplayModifier; these are the two cases that cause an implicit multiplication.
    /// </summary>
    internal static class ClickTypeExtensions
    {
        private static readonly ClickType[] DisplayNumberModifierClickTypes =
        {
            ClickType.DisplayAppender,
            ClickType.DisplayModifier
        };

        public static bool IsDisplayNumberModifier(this ClickType clickType) =>
            DisplayNumberModifierClickTypes.Contains(clickType);
    }
}
