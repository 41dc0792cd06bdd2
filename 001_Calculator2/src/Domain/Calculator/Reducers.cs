/*
 * Holds the reducing logic shared by every calculator type. The first Reduce wraps a
 * calculator-specific inner reducer: it gets a function of the dependencies, runs it, and turns
 * known exceptions into a status kept beside the calculator. The second Reduce is the generic
 * fallback that the per-calculator reducers call for common actions. It maps each action to the
 * matching calculator transition without applying it yet.
 */
using System;
using Calculator2.Core;
using Flux;

namespace Calculator2.Domain.Calculator
{
    internal static class Reducers
    {
        public static CalculatorState<T> Reduce<T>(CalculatorState<T> state,
            IReduxAction action,
            Func<Core.Calculator<T>, IReduxAction, CalculatorFromDependencies<T>> innerReducer,
            IDependencies<T> dependencies)
        {
            // Starting from the current calculator means that when a transition throws, the
            // returned state keeps the previous calculator and only the status changes.
            Core.Calculator<T> calculator = state.Calculator;
            var status = CalculationActionStatus.Success;

            try
            {
                // Both building the transition and invoking it sit inside the try, so exceptions
                // from either step are converted. Exception types not listed below propagate to
                // the caller.
                calculator = innerReducer(calculator, action).Invoke(dependencies);
            }
            catch (DivideByZeroException)
            {
                status = CalculationActionStatus.DivideByZeroError;
            }
            catch (OverflowException)
            {
                status = CalculationActionStatus.ResultOutOfScopeError;
            }
            catch (ArgumentOutOfRangeException)
            {
                // ArgumentOutOfRangeException derives from ArgumentException, so its clause has to
                // come first for this more specific status to be reported.
                status = CalculationActionStatus.InvalidArgumentError;
            }
            catch (ArgumentException)
            {
                status = CalculationActionStatus.UnspecifiedError;
            }

            return new CalculatorState<T>(calculator, status);
        }
        
        
        /// <summary>
        /// Reduces a calculation action into a calculator state applying the calculation transition
        /// </summary>
        /// <param name="action">
        /// The action to reduce
        /// </param>
        public static CalculatorFromDependencies<T> Reduce<T>(Core.Calculator<T> calculator, IReduxAction action)
        {
            // Each case only builds a transition, which takes effect when invoked with
            // dependencies. An unmatched action yields a function that returns the calculator
            // unchanged.
            switch (action)
            {
                case NumberAction<T> numberAction:     return calculator.Number(numberAction.Value, numberAction.Symbol);
                case ReplaceNumberAction<T> replaceAction: return calculator.ReplaceNumber(replaceAction.Value, replaceAction.IsSubsequentActionAppending, replaceAction.Symbol);
                // An enriched answer is entered like a plain number, without a symbol.
                case EnrichedAnswerAction<T> enrichedAnswerAction: return calculator.Number(enrichedAnswerAction.Value);
                case NumberStringAction numStringAction:  return calculator.NumberString(numStringAction.Number, numStringAction.Symbol, numStringAction.NumberBase, numStringAction.CultureInfo);
                case CalculatorKeyAction keyAction:       return calculator.CalculatorKey(keyAction.NumberKey);
                case OperatorAction opAction:             return calculator.Operator(opAction.Operator);
                case FunctionAction functionAction:       return calculator.Function(functionAction.FunctionId);
                case EqualsAction _:                      return calculator.Equals();
                case ClearAction _:                       return calculator.Clear();
                case ClearErrorAction _:                  return calculator.ClearError();
                case BackspaceAction _:                   return calculator.Backspace();
                case OpenBracketAction _:                 return calculator.OpenBracket();
                case CloseBracketAction _:                return calculator.CloseBracket();
                case NextFunctionArgumentAction _:        return calculator.NextFunctionArgument();
                case PercentageAction _:                  return calculator.Percentage();
                default:                                  return _ => calculator;
            }
        }
    }
}
