/*
 * Holds the decimal operator and function tables and wires them into a Dependencies object,
 * together with the decimal formatter, parser and percentage. The lookup delegates read the static
 * tables only when a calculation asks for an operator or a function.
 */
using System;
using System.Collections.Generic;

namespace Calculator2.Core.Decimal
{
    /// <summary>
    /// Operator and function tables plus the dependencies for the basic and currency calculators;
    /// the financial configuration looks here first.
    /// </summary>
    public static class DecimalConfiguration
    {
        /// <summary>
        /// Lookups use the dictionary indexer, so an operator or function id missing from the
        /// tables throws KeyNotFoundException when the calculator asks for it. Format is built anew
        /// on each call with the options given.
        /// </summary>
        public static Dependencies<decimal> Dependencies(bool operatorPrecedence, NumberFormatOptions options) =>
            new Dependencies<decimal>
            {
                OperatorPrecedence = operatorPrecedence,
                GetFunction = functionId => FunctionsByFunctionId[functionId],
                GetOperation = op => OperationsByOperator[op],
                CalculatePercentage = DecimalOperation.Percentage,
                Format = DecimalFormatter.Format(options),
                InvariantFormat = DecimalFormatter.InvariantFormat,
                TryParse = DecimalParser.TryParse
            };

        /// <summary>
        /// Implicit multiplication maps to the same operation as explicit multiplication.
        /// </summary>
        internal static readonly IReadOnlyDictionary<Operator, Func<decimal, decimal, decimal>> OperationsByOperator =
            new Dictionary<Operator, Func<decimal, decimal, decimal>>
            {
                {Operator.Add, DecimalOperation.Add},
                {Operator.Subtract, DecimalOperation.Subtract},
                {Operator.Multiply, DecimalOperation.Multiply},
                {Operator.ImplicitMultiply, DecimalOperation.Multiply},
                {Operator.Divide, DecimalOperation.Divide},
                {Operator.Modulo, DecimalOperation.Modulo},
                {Operator.Exponentiate, DecimalOperation.Exponentiate},
                {Operator.LogX, DecimalOperation.LogX},
            };

        /// <summary>
        /// There are only four functions. Square root is Exponentiate with 0.5, a fractional
        /// exponent, so it goes through double, and a negative argument throws
        /// ArgumentOutOfRangeException. Logarithm10 is LogX in base 10, which rejects zero and
        /// negative arguments.
        /// </summary>
        internal static readonly IReadOnlyDictionary<FunctionId, Func<decimal, decimal>> FunctionsByFunctionId =
            new Dictionary<FunctionId, Func<decimal, decimal>>
            {
                {FunctionId.Identity, argument => argument},
                {FunctionId.Negate, argument => -argument},
                {FunctionId.SquareRoot, argument => DecimalOperation.Exponentiate(argument, 0.5m)},
                {FunctionId.Logarithm10, argument => DecimalOperation.LogX(argument, 10m)},
            };
    }
}
