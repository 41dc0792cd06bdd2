/*
 * Maps typed characters to calculator actions. KeyEnteredEpic ignores keys while the main menu is
 * open, a text box has focus or the shortcuts modal is showing. It looks the key up first in the
 * current calculator's own table and then in the shared table. It dispatches either the mapped
 * calculator action or a ShowShortcutsModalAction for an unknown key. The tables store enum
 * ToString names, which CalculatorActionsMapper turns back into actions.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using Calculator2.Core;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.CalculatorPage;
using Flux;

namespace Calculator2.Domain
{
    internal static class KeyboardEpics
    {
        /// <summary>
        /// Shared table used by every calculator as the fallback. The 'E' entry here means
        /// exponent, but a per-calculator table that also maps 'E' wins, because that table is
        /// checked first.
        /// </summary>
        private static readonly IReadOnlyDictionary<char, string> CalculatorActionNamesByKey = new Dictionary<char, string>
        {
            ['='] = CalculatorActionId.Equals.ToString(),
            ['.'] = NumberKey.DecimalPoint.ToString(),
            ['0'] = NumberKey.Zero.ToString(),
            ['1'] = NumberKey.One.ToString(),
            ['2'] = NumberKey.Two.ToString(),
            ['3'] = NumberKey.Three.ToString(),
            ['4'] = NumberKey.Four.ToString(),
            ['5'] = NumberKey.Five.ToString(),
            ['6'] = NumberKey.Six.ToString(),
            ['7'] = NumberKey.Seven.ToString(),
            ['8'] = NumberKey.Eight.ToString(),
            ['9'] = NumberKey.Nine.ToString(),
            ['+'] = Operator.Add.ToString(),
            ['-'] = Operator.Subtract.ToString(),
            ['*'] = Operator.Multiply.ToString(),
            ['/'] = Operator.Divide.ToString(),
            ['^'] = Operator.Exponentiate.ToString(),
            ['←'] = CalculatorActionId.Backspace.ToString(),
            ['→'] = CalculatorActionId.Clear.ToString(),
            ['('] = CalculatorActionId.OpenBracket.ToString(),
            [')'] = CalculatorActionId.CloseBracket.ToString(),
            ['%'] = CalculatorActionId.Percentage.ToString(),
            ['E'] = NumberKey.Exponent.ToString(),
            [';'] = CalculatorActionId.NextFunctionArgument.ToString()
        };

        /// <summary>
        /// Keys are chars compared exactly, so only uppercase 'A' to 'F' become hex digits. A typed
        /// 'a' misses here, misses the shared table as well, and opens the shortcuts modal.
        /// </summary>
        private static readonly IReadOnlyDictionary<char, string> ProgrammerCalculatorActionNamesByKey = new Dictionary<char, string>
        {
            ['A'] = NumberKey.A.ToString(),
            ['B'] = NumberKey.B.ToString(),
            ['C'] = NumberKey.C.ToString(),
            ['D'] = NumberKey.D.ToString(),
            ['E'] = NumberKey.E.ToString(),
            ['F'] = NumberKey.F.ToString(),
            ['!'] = FunctionId.Factorial.ToString()
        };

        /// <summary>
        /// Adds factorial on top of the shared table. A calculator with no entry in
        /// KeyDictionariesByCalculator uses only the shared table, so '!' there opens the shortcuts
        /// modal.
        /// </summary>
        private static readonly IReadOnlyDictionary<char, string> ScientificCalculatorActionNamesByKey = new Dictionary<char, string>
        {
            ['!'] = FunctionId.Factorial.ToString()
        };

        /// <summary>
        /// Only Scientific and Programmer have extra tables, and every other calculator falls
        /// through to CalculatorActionNamesByKey alone.
        /// </summary>
        private static readonly IReadOnlyDictionary<Domain.Calculator.Calculator, IReadOnlyDictionary<char, string>> KeyDictionariesByCalculator = new Dictionary<Domain.Calculator.Calculator, IReadOnlyDictionary<char, string>>
        {
            [Domain.Calculator.Calculator.Scientific] = ScientificCalculatorActionNamesByKey,
            [Domain.Calculator.Calculator.Programmer] = ProgrammerCalculatorActionNamesByKey
        };

        /// <summary>
        /// IgnoreElements at the end means this epic emits nothing itself, and every resulting
        /// action leaves through dispatcher.Dispatch instead. WithLatestFrom pairs each key with
        /// the newest state, so the focus, menu and modal checks and CurrentCalculator all read
        /// that state.
        /// </summary>
        public static ChangeEpic<State> KeyEnteredEpic(IDispatcher dispatcher) =>
            new ChangeEpic<State>(
                (actionsObservable, stateObservable) => actionsObservable
                                                        .OfType<EnterKeyAction>()
                                                        .WithLatestFrom(stateObservable, (action, state) => new { action, state })
                                                        .Where(x => !x.state.MainPageModel.IsMainMenuOpen && !x.state.HasTextBoxGotFocus && !x.state.IsShortcutsModalOpen)
                                                        .Select(x => new { x.action.Key, Calculator = x.state.CurrentCalculator() })
                                                        .Select(x =>
                                                            {
                                                                // A key found in neither table is handed to the
                                                                // shortcuts modal, so pressing an unmapped key shows
                                                                // which keys do work.
                                                                if (!DoesKeyMapToCalculatorAction(x.Key, x.Calculator, out var actionName))
                                                                {
                                                                    // The cast gives both branches of the lambda the
                                                                    // common IReduxAction type.
                                                                    return (IReduxAction)new ShowShortcutsModalAction(x.Key);
                                                                }

                                                                return CalculatorActionsMapper.CalculatorAction(x.Calculator, actionName, false);
                                                            })
                                                        // Typed keys go through the dispatcher as tapped keys do, so the
                                                        // action transformers (the product check first) see them.
                                                        .Do(dispatcher.Dispatch)
                                                        .IgnoreElements());

        /// <summary>
        /// The expression short-circuits in order. Programmer with 'E' hits the programmer table
        /// and yields NumberKey.E. Scientific with 'E' misses its table, then the shared lookup
        /// overwrites actionName with NumberKey.Exponent. When both lookups miss, TryGetValue
        /// leaves actionName null and the method returns false.
        /// </summary>
        private static bool DoesKeyMapToCalculatorAction(char key, Domain.Calculator.Calculator calculator, out string actionName)
        {
            return (KeyDictionariesByCalculator.TryGetValue(calculator, out var dictionary) && dictionary.TryGetValue(key, out actionName))
                || CalculatorActionNamesByKey.TryGetValue(key, out actionName);
        }
    }
}
