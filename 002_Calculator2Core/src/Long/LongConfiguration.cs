/*
 * Wires up the long calculator: two static tables map operators and function ids to long
 * implementations. Dependencies packages these lookups with percentage, formatting and parsing
 * into the object the calculator core consumes. The table lookups run when the calculator asks for
 * an operation, not when Dependencies is built.
 */
using System;
using System.Collections.Generic;

namespace Calculator2.Core.Long
{
    public static class LongConfiguration
    {
        /// <summary>
        /// ImplicitMultiply maps to the same Multiply as the explicit operator, so juxtaposed
        /// operands give the same product.
        /// </summary>
        internal static readonly IReadOnlyDictionary<Operator, Func<long, long, long>> OperationsByOperator =
            new Dictionary<Operator, Func<long, long, long>>
            {
                {Operator.Add, LongOperation.Add},
                {Operator.Subtract, LongOperation.Subtract},
                {Operator.Multiply, LongOperation.Multiply},
                {Operator.ImplicitMultiply, LongOperation.Multiply},
                {Operator.Divide, LongOperation.Divide},
                {Operator.Exponentiate, LongOperation.Exponentiate},
                {Operator.Modulo, LongOperation.Modulo},
                {Operator.Permutation, LongOperation.Permutation},
                {Operator.Combination, LongOperation.Combination},
                {Operator.LogX, LongOperation.LogX},
                {Operator.And, LongOperation.And},
                {Operator.Or, LongOperation.Or},
                {Operator.Xor, LongOperation.Xor},
                {Operator.ShiftLeft, LongOperation.ShiftLeft},
                {Operator.ShiftRight, LongOperation.ShiftRight},
            };
        /// <summary>
        /// Identity is an inline lambda that returns its argument unchanged; every other entry
        /// forwards to LongFunction.
        /// </summary>
        internal static readonly IReadOnlyDictionary<FunctionId, Func<long, long>> FunctionsByFunctionId =
            new Dictionary<FunctionId, Func<long, long>>
            {
                {FunctionId.Identity, argument => argument},
                {FunctionId.Negate, LongFunction.Negate},
                {FunctionId.Not, LongFunction.Not},
                {FunctionId.RotateLeft, LongFunction.RotateLeft},
                {FunctionId.RotateRight, LongFunction.RotateRight},
                {FunctionId.Square, LongFunction.Square},
                {FunctionId.Cube, LongFunction.Cube},
                {FunctionId.Factorial, LongFunction.Factorial},
                {FunctionId.Absolute, LongFunction.Absolute},
                {FunctionId.TwoToThePower, LongFunction.TwoToThePower},
                {FunctionId.EightToThePower, LongFunction.EightToThePower},
                {FunctionId.TenToThePower, LongFunction.TenToThePower},
                {FunctionId.SixteenToThePower, LongFunction.SixteenToThePower},
                {FunctionId.Logarithm2, LongFunction.Logarithm2},
                {FunctionId.Logarithm8, LongFunction.Logarithm8},
                {FunctionId.Logarithm10, LongFunction.Logarithm10},
                {FunctionId.Logarithm16, LongFunction.Logarithm16},
            };

        /// <summary>
        /// The lookups use the dictionary indexer, so an operator or function id absent from the
        /// tables throws KeyNotFoundException when requested. Format captures options here, so
        /// changing digit grouping requires building new dependencies, while the current culture is
        /// read on each formatting call. TryParse is passed as a method group, so its optional base
        /// and culture parameters are not applied through the delegate.
        /// </summary>
        public static Dependencies<long> Dependencies(bool operatorPrecedence, NumberFormatOptions options) =>
            new Dependencies<long>
            {
                OperatorPrecedence = operatorPrecedence,
                GetFunction = functionId => FunctionsByFunctionId[functionId],
                GetOperation = op => OperationsByOperator[op],
                CalculatePercentage = LongOperation.Percentage,
                Format = LongFormatter.Format(options),
                InvariantFormat = LongFormatter.InvariantFormat,
                TryParse = LongParser.TryParse
            };
    }
}
