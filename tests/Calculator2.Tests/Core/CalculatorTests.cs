/*
 * Presses key sequences on the decimal, double and long calculators and checks the shown text or
 * value. It covers precedence, brackets, percentages, backspace, clearing, number replacement and
 * bit toggling in hexadecimal. It also checks which exception each engine raises for bad input.
 * Keys.Press turns each space-separated string into calculator calls, and the Display helper
 * formats the result with grouping on.
 */
using System;
using Calculator2.Core;
using Calculator2.Core.Decimal;
using Calculator2.Core.Double;
using Calculator2.Core.Long;
using Xunit;

namespace Calculator2.Tests.Core
{
    public class CalculatorTests
    {
        /// <summary>
        /// Only grouping is set, so displayed numbers get thousands separators and otherwise
        /// default formatting.
        /// </summary>
        private static readonly NumberFormatOptions Basic = new NumberFormatOptions(true);

        /// <summary>
        /// Builds a decimal calculator with or without precedence, presses the keys, and renders
        /// the display with the formatter for results and the one for typed text.
        /// </summary>
        private static string Display(bool precedence, string keys)
        {
            var calculator = Keys.Press(DecimalConfiguration.Dependencies(precedence, Basic), keys);
            return calculator.Display(DecimalFormatter.Format(Basic), DecimalFormatter.FormatInvariantNumber(Basic));
        }

        /// <summary>
        /// A number before a bracket multiplies, and a second operator replaces the first. 200 + 10
        /// % takes 10% of 200, giving 220. Two backspaces empty 12 before 5 is typed. CE drops only
        /// the 3, so 5 + 2 = 7.
        /// </summary>
        [Theory]
        [InlineData(true, "1 + 2 * 3 =", "7")]
        [InlineData(false, "1 + 2 * 3 =", "9")]
        [InlineData(true, "2 * ( 3 + 4 ) =", "14")]
        [InlineData(true, "2 ( 3 + 4 ) =", "14")]
        [InlineData(true, "7 / 2 =", "3.5")]
        [InlineData(true, "2 + * 3 =", "6")]
        [InlineData(true, "2 + 3 = =", "5")]
        [InlineData(true, "2 + 3 = * 2 =", "10")]
        [InlineData(true, "200 + 10 % =", "220")]
        [InlineData(true, "1234.50", "1,234.50")]
        [InlineData(true, "1E3 + 1 =", "1,001")]
        [InlineData(true, "5 Negate", "-5")]
        [InlineData(true, "123 < 4", "124")]
        [InlineData(true, "12 < < 5", "5")]
        [InlineData(true, "1.05 <", "1.0")]
        [InlineData(true, "5 + 3 C", "0")]
        [InlineData(true, "5 + 3 CE 2 =", "7")]
        [InlineData(true, "Logarithm10 1000 =", "3")]
        public void KeyingGivesDisplay(bool precedence, string keys, string expected) =>
            Assert.Equal(expected, Display(precedence, keys));

        [Fact]
        public void BackspaceToTheStartValueStartsANewNumber()
        {
            var d = DecimalConfiguration.Dependencies(true, Basic);
            // Starts from 1; after One and a backspace the next digit must begin a new number, so
            // the result is 7 and not a number with 7 appended.
            var calculator = Calculator<decimal>.ACalculator(1m, NumberBase.Decimal)(d);

            Assert.Equal(7m, calculator.CalculatorKey(NumberKey.One)(d).Backspace()(d).CalculatorKey(NumberKey.Seven)(d).Value);
        }

        [Fact]
        public void ReplacedNumberAppendsOnlyWhenAsked()
        {
            var d = DecimalConfiguration.Dependencies(true, Basic);
            var calculator = Keys.Press(d, "9");
            // With the append flag the next digit extends 5 to 54; without it the 4 replaces the
            // number.
            Assert.Equal(54m, calculator.ReplaceNumber(5m, true)(d).CalculatorKey(NumberKey.Four)(d).Value);
            Assert.Equal(4m, calculator.ReplaceNumber(5m)(d).CalculatorKey(NumberKey.Four)(d).Value);
        }

        [Fact]
        public void ProgrammerKeysInHexadecimalAndTogglesBits()
        {
            var d = LongConfiguration.Dependencies(true, Basic);
            // ff + 1 = 256 in hexadecimal; toggling bit 0 then sets the low bit, giving 257.
            var calculator = Keys.Press(d, "ff + 1 =", NumberBase.Hexadecimal);
            Assert.Equal(256L, calculator.Value);
            Assert.Equal(257L, calculator.ToggleBit(0)(d).Value);
        }

        /// <summary>
        /// The large operand is decimal.MaxValue, so doubling it overflows.
        /// </summary>
        [Theory]
        [InlineData("1 / 0 =", typeof(DivideByZeroException))]
        [InlineData("79228162514264337593543950335 * 2 =", typeof(OverflowException))]
        [InlineData("Logarithm10 0 =", typeof(ArgumentOutOfRangeException))]
        public void DecimalErrors(string keys, Type exception) =>
            Assert.Throws(exception, () => Keys.Press(DecimalConfiguration.Dependencies(true, Basic), keys));

        /// <summary>
        /// 10 ^ 400 exceeds the double range and is expected to throw. The square root of −2, the
        /// natural log of 0, Acosh below 1 and choosing 3 from 2 are outside their domains.
        /// </summary>
        [Theory]
        [InlineData("1 / 0 =", typeof(DivideByZeroException))]
        [InlineData("10 ^ 400 =", typeof(OverflowException))]
        [InlineData("SquareRoot 2 Negate =", typeof(ArgumentOutOfRangeException))]
        [InlineData("170 Factorial", typeof(ArgumentOutOfRangeException))]
        [InlineData("NaturalLogarithm 0 =", typeof(ArgumentOutOfRangeException))]
        [InlineData("Acosh 0.5 =", typeof(ArgumentOutOfRangeException))]
        [InlineData("Coth 0 =", typeof(DivideByZeroException))]
        [InlineData("Permutation 2 ; 3 =", typeof(ArgumentOutOfRangeException))]
        public void DoubleErrors(string keys, Type exception) =>
            Assert.Throws(exception, () => Keys.Press(DoubleConfiguration.Dependencies(true, Basic), keys));

        /// <summary>
        /// 25! exceeds the largest long, so the long engine reports overflow.
        /// </summary>
        [Theory]
        [InlineData("1 / 0 =", typeof(DivideByZeroException))]
        [InlineData("25 Factorial", typeof(OverflowException))]
        public void LongErrors(string keys, Type exception) =>
            Assert.Throws(exception, () => Keys.Press(LongConfiguration.Dependencies(true, Basic), keys));
    }
}
