/*
 * Lists the keyboard shortcuts each calculator offers. A common set comes first in every result.
 * Financial, Programmer and Scientific each append their own array, and any other calculator gets
 * only the common set. No identifier in the common set appears in any of the three specific
 * arrays, so a joined result has no repeats. An identifier may appear in more than one specific
 * array: for example, Logarithm10 is in all three.
 */
using Calculator2.Domain.Calculator;
using System.Collections.Generic;
using System.Linq;

namespace Calculator2.Views.MainPage.Calculators.Shortcuts
{
    internal static class ShortcutConstants
    {
        /// <summary>
        /// Basic arithmetic and bracket shortcuts shared by every calculator. They always come
        /// first in the list that GetShortcuts returns.
        /// </summary>
        private static readonly ShortcutIdentifier[] CommonShortcuts =
        {
            ShortcutIdentifier.Add,
            ShortcutIdentifier.Subtract,
            ShortcutIdentifier.Multiply,
            ShortcutIdentifier.Divide,
            ShortcutIdentifier.Exponentiate,
            ShortcutIdentifier.Negate,
            ShortcutIdentifier.Percentage,
            ShortcutIdentifier.OpenBracket,
            ShortcutIdentifier.CloseBracket
        };

        /// <summary>
        /// Twenty financial shortcuts that follow the common ones for Calculator.Financial. This
        /// list includes Logarithm10 as well as the tax, interest, investment, annuity, loan,
        /// perpetuity and period conversions.
        /// </summary>
        private static readonly ShortcutIdentifier[] FinancialShortcuts =
        {
            ShortcutIdentifier.AddTax,
            ShortcutIdentifier.SubtractTax,
            ShortcutIdentifier.Markup,
            ShortcutIdentifier.Discount,
            ShortcutIdentifier.Logarithm10,
            ShortcutIdentifier.SimpleInterest,
            ShortcutIdentifier.CompoundInterest,
            ShortcutIdentifier.FutureValueOfInvestment,
            ShortcutIdentifier.PresentValueOfInvestment,
            ShortcutIdentifier.InvestmentTerm,
            ShortcutIdentifier.FutureValueOfAnnuity,
            ShortcutIdentifier.AnnuityPayment,
            ShortcutIdentifier.AnnuityTerm,
            ShortcutIdentifier.LoanAmount,
            ShortcutIdentifier.LoanPayment,
            ShortcutIdentifier.LoanTerm,
            ShortcutIdentifier.PresentValueOfPerpetuity,
            ShortcutIdentifier.PerpetuityPayment,
            ShortcutIdentifier.PeriodsToYears,
            ShortcutIdentifier.YearsToPeriods
        };

        /// <summary>
        /// Twenty-five shortcuts for Calculator.Programmer: the bitwise and shift operations first,
        /// then the powers, logarithms, combinatorics, Absolute and Random. Several of these also
        /// appear in the scientific list.
        /// </summary>
        private static readonly ShortcutIdentifier[] ProgrammerShortcuts =
        {
            ShortcutIdentifier.Modulo,
            ShortcutIdentifier.And,
            ShortcutIdentifier.Or,
            ShortcutIdentifier.Xor,
            ShortcutIdentifier.Not,
            ShortcutIdentifier.RotateLeft,
            ShortcutIdentifier.RotateRight,
            ShortcutIdentifier.ShiftLeft,
            ShortcutIdentifier.ShiftRight,
            ShortcutIdentifier.Square,
            ShortcutIdentifier.Cube,
            ShortcutIdentifier.TwoToThePower,
            ShortcutIdentifier.EightToThePower,
            ShortcutIdentifier.TenToThePower,
            ShortcutIdentifier.SixteenToThePower,
            ShortcutIdentifier.LogX,
            ShortcutIdentifier.Logarithm10,
            ShortcutIdentifier.Logarithm2,
            ShortcutIdentifier.Logarithm8,
            ShortcutIdentifier.Logarithm16,
            ShortcutIdentifier.Factorial,
            ShortcutIdentifier.Combination,
            ShortcutIdentifier.Permutation,
            ShortcutIdentifier.Absolute,
            ShortcutIdentifier.Random
        };

        /// <summary>
        /// Fifty-two shortcuts for Calculator.Scientific: the roots, the full trigonometric and
        /// hyperbolic families with their inverses, powers, logarithms, rounding, the angle
        /// conversions and Random.
        /// </summary>
        private static readonly ShortcutIdentifier[] ScientificShortcuts =
        {
            ShortcutIdentifier.Modulo,
            ShortcutIdentifier.Square,
            ShortcutIdentifier.Cube,
            ShortcutIdentifier.Reciprocal,
            ShortcutIdentifier.SquareRoot,
            ShortcutIdentifier.CubeRoot,
            ShortcutIdentifier.NthRoot,
            ShortcutIdentifier.Sin,
            ShortcutIdentifier.Asin,
            ShortcutIdentifier.Sinh,
            ShortcutIdentifier.Asinh,
            ShortcutIdentifier.Cos,
            ShortcutIdentifier.Acos,
            ShortcutIdentifier.Cosh,
            ShortcutIdentifier.Acosh,
            ShortcutIdentifier.Tan,
            ShortcutIdentifier.Atan,
            ShortcutIdentifier.Tanh,
            ShortcutIdentifier.Atanh,
            ShortcutIdentifier.Cosec,
            ShortcutIdentifier.Acosec,
            ShortcutIdentifier.Cosech,
            ShortcutIdentifier.Acosech,
            ShortcutIdentifier.Sec,
            ShortcutIdentifier.Asec,
            ShortcutIdentifier.Sech,
            ShortcutIdentifier.Asech,
            ShortcutIdentifier.Cot,
            ShortcutIdentifier.Acot,
            ShortcutIdentifier.Coth,
            ShortcutIdentifier.Acoth,
            ShortcutIdentifier.Exponential,
            ShortcutIdentifier.TwoToThePower,
            ShortcutIdentifier.EightToThePower,
            ShortcutIdentifier.TenToThePower,
            ShortcutIdentifier.SixteenToThePower,
            ShortcutIdentifier.NaturalLogarithm,
            ShortcutIdentifier.LogX,
            ShortcutIdentifier.Logarithm10,
            ShortcutIdentifier.Logarithm2,
            ShortcutIdentifier.Logarithm8,
            ShortcutIdentifier.Logarithm16,
            ShortcutIdentifier.Factorial,
            ShortcutIdentifier.Combination,
            ShortcutIdentifier.Permutation,
            ShortcutIdentifier.Absolute,
            ShortcutIdentifier.FractionalPart,
            ShortcutIdentifier.Ceil,
            ShortcutIdentifier.Floor,
            ShortcutIdentifier.DegreesToRadians,
            ShortcutIdentifier.RadiansToDegrees,
            ShortcutIdentifier.Random
        };

        /// <summary>
        /// Maps only the three calculators that have extra shortcuts. Any calculator without a key
        /// here falls back to the common set.
        /// </summary>
        private static readonly Dictionary<Calculator, ShortcutIdentifier[]> ShortcutsByCalculator =
            new Dictionary<Calculator, ShortcutIdentifier[]>
            {
                [Calculator.Financial] = FinancialShortcuts,
                [Calculator.Programmer] = ProgrammerShortcuts,
                [Calculator.Scientific] = ScientificShortcuts
            };

        /// <summary>
        /// Returns the common set alone, or the common set followed by the calculator's own array.
        /// For example, Programmer yields 9 + 25 = 34 identifiers and Scientific yields 9 + 52 =
        /// 61.
        /// </summary>
        public static IEnumerable<ShortcutIdentifier> GetShortcuts(Calculator calculator)
        {
            if (!ShortcutsByCalculator.ContainsKey(calculator))
                return CommonShortcuts;

            // Concat is lazy and keeps the order of both arrays. It removes no duplicates, so the
            // arrays themselves must stay free of overlap with the common set.
            return CommonShortcuts.Concat(ShortcutsByCalculator[calculator]);
        }
    }
}
