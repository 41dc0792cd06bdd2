/*
 * Press starts a calculator at the zero value in the given base and feeds each token through Step.
 * Step maps a token to one calculator call or, for numbers, a chain of key presses, each returning
 * a function that needs the dependencies.
 */
using System;
using System.Globalization;
using Calculator2.Core;

namespace Calculator2.Tests.Core
{
    /// <summary>
    /// Test helper: presses space-separated keys on a calculator the way the keypad does. A token
    /// starting with a digit or '.' is typed key by key ('E' is the exponent key); other tokens are
    /// symbols or Operator / FunctionId names.
    /// </summary>
    internal static class Keys
    {
        public static Calculator<T> Press<T>(IDependencies<T> d, string keys, NumberBase numberBase = NumberBase.Decimal)
        {
            // Invariant culture keeps the decimal point and parsing stable across machines.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var calculator = Calculator<T>.ACalculator(default, numberBase)(d);
            foreach (var token in keys.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                calculator = Step(calculator, token)(d);
            }
            return calculator;
        }

        private static CalculatorFromDependencies<T> Step<T>(Calculator<T> c, string token)
        {
            // Symbols are matched first because C and CE start with a capital and would otherwise
            // be read as enum names.
            switch (token)
            {
                case "+": return c.Operator(Operator.Add);
                case "-": return c.Operator(Operator.Subtract);
                case "*": return c.Operator(Operator.Multiply);
                case "/": return c.Operator(Operator.Divide);
                case "^": return c.Operator(Operator.Exponentiate);
                case "(": return c.OpenBracket();
                case ")": return c.CloseBracket();
                case ";": return c.NextFunctionArgument();
                case "=": return c.Equals();
                case "%": return c.Percentage();
                case "<": return c.Backspace();
                case "C": return c.Clear();
                case "CE": return c.ClearError();
            }
            if (char.IsUpper(token[0]))
            {
                // Operator names are tried before FunctionId; an unknown name makes Enum.Parse
                // throw.
                return Enum.TryParse(token, out Operator op) ? c.Operator(op) : c.Function(Enum.Parse<FunctionId>(token));
            }
            return d =>
            {
                foreach (var ch in token)
                {
                    c = c.CalculatorKey(Key(ch))(d);
                }
                return c;
            };
        }

        /// <summary>
        /// Hex digits must be typed lower case since E is the exponent key: 'f' becomes NumberKey.A
        /// + 5.
        /// </summary>
        private static NumberKey Key(char ch) =>
            ch == '.' ? NumberKey.DecimalPoint
            : ch == 'E' ? NumberKey.Exponent
            : char.IsDigit(ch) ? NumberKey.Zero + (ch - '0')
            : NumberKey.A + (ch - 'a');
    }
}
