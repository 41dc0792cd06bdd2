/*
 * Defines the actions a calculator dispatches, each an immutable IReduxAction that records its
 * target Calculator and, for data-carrying actions, a value, text, key, operator, function or
 * constant. Actions with no extra data, such as EqualsAction or BackspaceAction, carry only the
 * calculator, so their type alone identifies the request. ActionTransformers.Transform rewrites a
 * bare AnswerAction into an EnrichedAnswerAction holding the state's last answer in the
 * calculator's number type. It returns every other action unchanged.
 */
using System.Globalization;
using System.Runtime.CompilerServices;
using Calculator2.Core;
using Calculator2.Domain.Constants;
using Flux;
using NumberBase = Calculator2.Core.NumberBase;

namespace Calculator2.Domain.Calculator
{
    /// <summary>
    /// Base of every calculator action. Because each action names its Calculator, Transform can
    /// look up that calculator's number type when it rewrites AnswerAction.
    /// </summary>
    public abstract class CalculatorAction : IReduxAction
    {
        protected CalculatorAction(Domain.Calculator.Calculator calculator)
        {
            Calculator = calculator;
        }

        public Domain.Calculator.Calculator Calculator { get; }
    }

    /// <summary>
    /// Carries a value already typed as T, unlike NumberStringAction, which carries raw text that
    /// still has to be parsed. Symbol is null when the caller omits it.
    /// </summary>
    public class NumberAction<T> : CalculatorAction
    {
        public NumberAction(
            Domain.Calculator.Calculator calculator,
            T value,
            string? symbol = null)
            : base(calculator)
        {
            Value = value;
            Symbol = symbol;
        }

        public T Value { get; }

        public string? Symbol { get; }
    }

    /// <summary>
    /// Like NumberAction, but it also carries IsSubsequentActionAppending. This class only stores
    /// that flag and never reads it.
    /// </summary>
    public class ReplaceNumberAction<T> : CalculatorAction
    {
        public ReplaceNumberAction(
            Domain.Calculator.Calculator calculator,
            T value,
            bool isSubsequentActionAppending,
            string? symbol = null)
            : base(calculator)
        {
            Value = value;
            Symbol = symbol;
            IsSubsequentActionAppending = isSubsequentActionAppending;
        }

        public T Value { get; }

        public string? Symbol { get; }

        public bool IsSubsequentActionAppending { get; }
    }

    /// <summary>
    /// Carries unparsed number text. When they are omitted, NumberBase is default(NumberBase) and
    /// CultureInfo is null, so whoever handles the action must decide how to interpret those
    /// defaults.
    /// </summary>
    public class NumberStringAction : CalculatorAction
    {
        public NumberStringAction(
            Domain.Calculator.Calculator calculator,
            string number,
            string? symbol = null,
            NumberBase numberBase = default,
            CultureInfo? cultureInfo = null)
            : base(calculator)
        {
            Number = number;
            Symbol = symbol;
            NumberBase = numberBase;
            CultureInfo = cultureInfo;
        }

        public string Number { get; }

        public string? Symbol { get; }

        public NumberBase NumberBase { get; }

        public CultureInfo? CultureInfo { get; }
    }

    public class CalculatorKeyAction : CalculatorAction
    {
        public CalculatorKeyAction(Domain.Calculator.Calculator calculator, NumberKey numberKey)
            : base(calculator)
        {
            NumberKey = numberKey;
        }

        public NumberKey NumberKey { get; }
    }

    public class OperatorAction : CalculatorAction
    {
        public OperatorAction(Domain.Calculator.Calculator calculator, Core.Operator @operator)
            : base(calculator)
        {
            Operator = @operator;
        }

        public Core.Operator Operator { get; }
    }

    public class FunctionAction : CalculatorAction
    {
        public FunctionAction(Domain.Calculator.Calculator calculator, FunctionId functionId)
            : base(calculator)
        {
            FunctionId = functionId;
        }

        public FunctionId FunctionId { get; }
    }

    public class ConstantAction : CalculatorAction
    {
        public ConstantAction(Domain.Calculator.Calculator calculator, Constant constant)
            : base(calculator)
        {
            Constant = constant;
        }

        /// <summary>
        /// The name is resolved through Constants.GetConstant while the action is being built.
        /// Lookup happens at creation, before the action is dispatched.
        /// </summary>
        public ConstantAction(Domain.Calculator.Calculator calculator, string constantName)
            : base(calculator)
        {
            Constant = Constants.Constants.GetConstant(constantName);
        }

        public Constant Constant { get; }
    }

    /// <summary>
    /// This action and the parameterless ones after it hold nothing but the calculator.
    /// </summary>
    public class EqualsAction : CalculatorAction
    {
        public EqualsAction(Domain.Calculator.Calculator calculator) : base(calculator)
        {
        }
    }

    public class ClearAction : CalculatorAction
    {
        public ClearAction(Domain.Calculator.Calculator calculator) : base(calculator)
        {
        }
    }

    public class ClearErrorAction : CalculatorAction
    {
        public ClearErrorAction(Domain.Calculator.Calculator calculator) : base(calculator)
        {
        }
    }

    public class BackspaceAction : CalculatorAction
    {
        public BackspaceAction(Domain.Calculator.Calculator calculator) : base(calculator)
        {
        }
    }

    public class OpenBracketAction : CalculatorAction
    {
        public OpenBracketAction(Domain.Calculator.Calculator calculator) : base(calculator)
        {
        }
    }

    public class CloseBracketAction : CalculatorAction
    {
        public CloseBracketAction(Domain.Calculator.Calculator calculator) : base(calculator)
        {
        }
    }

    public class NextFunctionArgumentAction : CalculatorAction
    {
        public NextFunctionArgumentAction(Domain.Calculator.Calculator calculator) : base(calculator)
        {
        }
    }

    public class PercentageAction : CalculatorAction
    {
        public PercentageAction(Domain.Calculator.Calculator calculator) : base(calculator)
        {
        }
    }

    public class AnswerAction : CalculatorAction
    {
        public AnswerAction(Domain.Calculator.Calculator calculator) : base(calculator)
        {
        }
    }

    public class RandomAction : CalculatorAction
    {
        public RandomAction(Domain.Calculator.Calculator calculator) : base(calculator)
        {
        }
    }

    /// <summary>
    /// Built by Transform rather than by CalculatorActionsMapper. It carries the last answer,
    /// already converted to the calculator's number type.
    /// </summary>
    public class EnrichedAnswerAction<T> : CalculatorAction
    {
        public EnrichedAnswerAction(
            Domain.Calculator.Calculator calculator,
            T value)
            : base(calculator)
        {
            Value = value;
        }

        public T Value { get; }
    }

    internal static class ActionTransformers
    {
        /// <summary>
        /// Example: an AnswerAction for the Programmer calculator has NumberType long, so the third
        /// case matches and produces EnrichedAnswerAction&lt;long&gt; with
        /// state.LastAnswerAsLong().
        /// </summary>
        public static IReduxAction Transform(IReduxAction action, State state)
        {
            switch (action)
            {
                // Each guard tests a different type, so at most one AnswerAction case can match.
                // NumberType throws if the calculator is missing from its table.
                case AnswerAction answerAction when answerAction.Calculator.NumberType() == typeof(decimal):
                    return new EnrichedAnswerAction<decimal>(answerAction.Calculator, state.LastAnswerAsDecimal());
                case AnswerAction answerAction when answerAction.Calculator.NumberType() == typeof(double):
                    return new EnrichedAnswerAction<double>(answerAction.Calculator, state.LastAnswerAsDouble());
                case AnswerAction answerAction when answerAction.Calculator.NumberType() == typeof(long):
                    return new EnrichedAnswerAction<long>(answerAction.Calculator, state.LastAnswerAsLong());
                // Any action that is not an AnswerAction, or an AnswerAction whose number type is
                // none of the three, is returned as the same instance.
                default:
                    return action;
            }
        }
    }
}
