/*
 * Converts a string action name into a calculator action. It tries the NumberKey, Operator and
 * FunctionId enums in that order, then CalculatorActionId. The first enum that parses the name
 * wins, so a name defined in more than one of these enums maps to the earliest one.
 */
using System;
using Calculator2.Core;
using Flux;

namespace Calculator2.Domain.Calculator
{
    internal static class CalculatorActionsMapper
    {
        public static IReduxAction CalculatorAction(
            this Domain.Calculator.Calculator calculator,
            string actionName,
            bool preferNextFunctionArgument = false)
        {
            // Enum.TryParse here is case-sensitive. It also accepts numeric strings such as "3",
            // which parse to that underlying value.
            if (Enum.TryParse(actionName, out NumberKey numberKey))
            {
                return new CalculatorKeyAction(calculator, numberKey);
            }

            if (Enum.TryParse(actionName, out Core.Operator theOperator))
            {
                return new OperatorAction(calculator, theOperator);
            }

            if (Enum.TryParse(actionName, out FunctionId functionId))
            {
                return new FunctionAction(calculator, functionId);
            }

            // Enum.Parse throws ArgumentException for a name that is not in CalculatorActionId.
            // The default branch below is reached only by a parsed value that the switch does not
            // list.
            var calculatorActionId = (CalculatorActionId) Enum.Parse(typeof(CalculatorActionId), actionName);
            switch (calculatorActionId)
            {
                case CalculatorActionId.Equals:
                    // When preferNextFunctionArgument is true, the Equals key advances to the next
                    // function argument instead of evaluating. The cast gives both branches a
                    // common type.
                    return preferNextFunctionArgument 
                        ? (IReduxAction) new NextFunctionArgumentAction(calculator) 
                        : new EqualsAction(calculator);
                case CalculatorActionId.Backspace:
                    return new BackspaceAction(calculator);
                case CalculatorActionId.Clear:
                    return new ClearAction(calculator);
                case CalculatorActionId.ClearError:
                    return new ClearErrorAction(calculator);
                case CalculatorActionId.OpenBracket:
                    return new OpenBracketAction(calculator);
                case CalculatorActionId.CloseBracket:
                    return new CloseBracketAction(calculator);
                case CalculatorActionId.NextFunctionArgument:
                    return new NextFunctionArgumentAction(calculator);
                case CalculatorActionId.Percentage:
                    return new PercentageAction(calculator);
                case CalculatorActionId.Answer:
                    return new AnswerAction(calculator);
                case CalculatorActionId.Random:
                    return new RandomAction(calculator);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
