/*
 * Maps function identifiers to display templates in which {0} stands for the argument. It renders
 * function symbols and expressions, and it separates post functions, which apply at once to a
 * displayed result, from prefix functions, which wait for an argument. Calculator.Function uses
 * IsPostFunction to pick its path and PostFunctionExpression to build the new result symbol.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calculator2.Core
{
    internal static class FunctionExtensions
    {
        /// <summary>
        /// Each template is filled by string.Format, so literal braces must be doubled. An
        /// identifier missing from this map makes Symbol, Expression and PostFunctionExpression
        /// throw KeyNotFoundException.
        /// </summary>
        private static readonly IReadOnlyDictionary<FunctionId, string> SymbolsByFunctionId =
            new Dictionary<FunctionId, string>
            {
                [FunctionId.Identity] = "{0}",
                [FunctionId.Square] = "{0}²",
                [FunctionId.Cube] = "{0}³",
                [FunctionId.Reciprocal] = "{0}⁻¹",
                [FunctionId.Factorial] = "{0}!",
                [FunctionId.Sin] = "sin {0}",
                [FunctionId.Cos] = "cos {0}",
                [FunctionId.Tan] = "tan {0}",
                [FunctionId.Asin] = "sin⁻¹ {0}",
                [FunctionId.Acos] = "cos⁻¹ {0}",
                [FunctionId.Atan] = "tan⁻¹ {0}",
                [FunctionId.Cosec] = "cosec {0}",
                [FunctionId.Sec] = "sec {0}",
                [FunctionId.Cot] = "cot {0}",
                [FunctionId.Acosec] = "cosec⁻¹ {0}",
                [FunctionId.Asec] = "sec⁻¹ {0}",
                [FunctionId.Acot] = "cot⁻¹ {0}",
                [FunctionId.Sinh] = "sinh {0}",
                [FunctionId.Cosh] = "cosh {0}",
                [FunctionId.Tanh] = "tanh {0}",
                [FunctionId.Asinh] = "sinh⁻¹ {0}",
                [FunctionId.Acosh] = "cosh⁻¹ {0}",
                [FunctionId.Atanh] = "tanh⁻¹ {0}",
                [FunctionId.Cosech] = "cosech {0}",
                [FunctionId.Sech] = "sech {0}",
                [FunctionId.Coth] = "coth {0}",
                [FunctionId.Acosech] = "cosech⁻¹ {0}",
                [FunctionId.Asech] = "sech⁻¹ {0}",
                [FunctionId.Acoth] = "coth⁻¹ {0}",
                [FunctionId.SquareRoot] = "√{0}",
                [FunctionId.CubeRoot] = "³√{0}",
                [FunctionId.Exponential] = "e ^ {0}",
                [FunctionId.TwoToThePower] = "2 ^ {0}",
                [FunctionId.EightToThePower] = "8 ^ {0}",
                [FunctionId.TenToThePower] = "10 ^ {0}",
                [FunctionId.SixteenToThePower] = "16 ^ {0}",
                [FunctionId.NaturalLogarithm] = "ln {0}",
                [FunctionId.Logarithm2] = "log₂ {0}",
                [FunctionId.Logarithm8] = "log₈ {0}",
                [FunctionId.Logarithm10] = "log₁₀ {0}",
                [FunctionId.Logarithm16] = "log₁₆ {0}",
                [FunctionId.DegreesToRadians] = "{0} d→r",
                [FunctionId.RadiansToDegrees] = "{0} r→d",
                [FunctionId.Ceil] = "⌈{0}⌉",
                [FunctionId.Floor] = "⌊{0}⌋",
                [FunctionId.FractionalPart] = "{{{0}}}", // {0} is escaped with another set of braces
                [FunctionId.Absolute] = "|{0}|",
                [FunctionId.Negate] = "-{0}",
                [FunctionId.PresentValueOfPerpetuity] = "pv of perp {0}",
                [FunctionId.PerpetuityPayment] = "perp pymt {0}",
                [FunctionId.PeriodsToYears] = "{0} p→yr",
                [FunctionId.YearsToPeriods] = "{0} yr→p",
                [FunctionId.Not] = "Not {0}",
                [FunctionId.RotateLeft] = "RoL {0}",
                [FunctionId.RotateRight] = "RoR {0}",
            };

        /// <summary>
        /// Functions listed here are evaluated at once on the current result by
        /// Calculator.Function; every other function is added to the calculation and waits for its
        /// argument.
        /// </summary>
        private static readonly FunctionId[] PostFunctionIds =
        {
            FunctionId.Square,
            FunctionId.Cube,
            FunctionId.Reciprocal,
            FunctionId.Factorial,
            FunctionId.DegreesToRadians,
            FunctionId.RadiansToDegrees,
            FunctionId.Ceil,
            FunctionId.Floor,
            FunctionId.FractionalPart,
            FunctionId.Absolute,
            FunctionId.Negate,
            FunctionId.PeriodsToYears,
            FunctionId.YearsToPeriods,
            FunctionId.Not,
            FunctionId.RotateLeft,
            FunctionId.RotateRight,
        };

        /// <summary>
        /// These templates already enclose their argument in bars, braces or ceiling and floor
        /// marks, so the argument needs no added parentheses.
        /// </summary>
        private static readonly FunctionId[] PostFunctionIdsWithWrappingSymbol =
        {
            FunctionId.Ceil,
            FunctionId.Floor,
            FunctionId.FractionalPart,
            FunctionId.Absolute,
        };

        public static bool IsPostFunction(this FunctionId functionId) => PostFunctionIds.Contains(functionId);

        /// <summary>
        /// Fills the template with an empty string, so "sin {0}" gives "sin " and "{0}²" gives "²".
        /// </summary>
        public static string Symbol(this FunctionId functionId) => string.Format(SymbolsByFunctionId[functionId], string.Empty);

        public static string Expression(this FunctionId functionId, string symbol) => string.Format(SymbolsByFunctionId[functionId], symbol);

        /// <summary>
        /// Other post functions first pass the symbol through
        /// WrapInParenthesesExceptPositiveFixedPointNumber; Absolute keeps it as is, so "-3"
        /// becomes "|-3|".
        /// </summary>
        public static string PostFunctionExpression(this FunctionId functionId, string symbol)
        {
            var formattedSymbol = PostFunctionIdsWithWrappingSymbol.Contains(functionId)
                ? symbol
                : symbol.WrapInParenthesesExceptPositiveFixedPointNumber();
            return string.Format(SymbolsByFunctionId[functionId], formattedSymbol);
        }
    }
}
