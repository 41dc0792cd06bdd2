/*
 * Builds the double-precision calculator's dependency set and maps operators and function ids to
 * their double implementations. Dependencies wires GetOperation and GetFunction, which look
 * entries up in two static read-only tables, alongside percentage, formatting and parsing helpers.
 * The tables are built once when the class is first used and are shared by every Dependencies
 * instance. ImplicitMultiply and Multiply share one delegate, so juxtaposed operands multiply
 * exactly like an explicit sign.
 */
using System;
using System.Collections.Generic;

namespace Calculator2.Core.Double {

public static class DoubleConfiguration {
	/// <summary>
	/// Format is the closure returned by DoubleFormatter.Format(options), so it carries the options
	/// given here; OperatorPrecedence is passed through as given.
	/// </summary>
	public static Dependencies<double> Dependencies(bool operatorPrecedence, NumberFormatOptions options) => new Dependencies<double> {
			OperatorPrecedence = operatorPrecedence,
			GetFunction = GetFunction,
			GetOperation = GetOperation,
			CalculatePercentage = DoubleOperation.Percentage,
			Format = DoubleFormatter.Format(options),
			InvariantFormat = DoubleFormatter.InvariantFormat,
			TryParse = DoubleParser.TryParse
		};

	/// <summary>
	/// Binary operations keyed by operator; an operator absent here, such as SimpleInterest or the
	/// annuity operators, makes GetOperation throw KeyNotFoundException from the indexer.
	/// </summary>
	internal static readonly IReadOnlyDictionary<Operator, Func<double, double, double>> OperationsByOperator =
		new Dictionary<Operator, Func<double, double, double>> {
			{ Operator.Add, DoubleOperation.Add },
			{ Operator.Subtract, DoubleOperation.Subtract },
			{ Operator.Multiply, DoubleOperation.Multiply },
			{ Operator.ImplicitMultiply, DoubleOperation.Multiply },
			{ Operator.Divide, DoubleOperation.Divide },
			{ Operator.Exponentiate, DoubleOperation.Exponentiate },
			{ Operator.Modulo, DoubleOperation.Modulo },
			{ Operator.NthRoot, DoubleOperation.NthRoot },
			{ Operator.LogX, DoubleOperation.LogX },
			{ Operator.Combination, DoubleOperation.Combination },
			{ Operator.Permutation, DoubleOperation.Permutation },
		};

	/// <summary>
	/// Unary functions keyed by id, with Identity returning its argument unchanged; ids missing
	/// here, such as the perpetuity and period functions, fail the same way in GetFunction.
	/// </summary>
	internal static readonly IReadOnlyDictionary<FunctionId, Func<double, double>> FunctionsByFunctionId =
		new Dictionary<FunctionId, Func<double, double>> {
			{ FunctionId.Identity, arg => arg },
			{ FunctionId.Negate, DoubleFunction.Negate },
			{ FunctionId.Square, DoubleFunction.Square },
			{ FunctionId.Cube, DoubleFunction.Cube },
			{ FunctionId.Reciprocal, DoubleFunction.Reciprocal },
			{ FunctionId.Factorial, DoubleFunction.Factorial },
			{ FunctionId.Sinh, DoubleFunction.Sinh },
			{ FunctionId.Cosh, DoubleFunction.Cosh },
			{ FunctionId.Tanh, DoubleFunction.Tanh },
			{ FunctionId.Asinh, DoubleFunction.Asinh },
			{ FunctionId.Acosh, DoubleFunction.Acosh },
			{ FunctionId.Atanh, DoubleFunction.Atanh },
			{ FunctionId.Cosech, DoubleFunction.Cosech },
			{ FunctionId.Sech, DoubleFunction.Sech },
			{ FunctionId.Coth, DoubleFunction.Coth },
			{ FunctionId.Acosech, DoubleFunction.Acosech },
			{ FunctionId.Asech, DoubleFunction.Asech },
			{ FunctionId.Acoth, DoubleFunction.Acoth },
			{ FunctionId.SquareRoot, DoubleFunction.SquareRoot },
			{ FunctionId.CubeRoot, DoubleFunction.CubeRoot },
			{ FunctionId.Exponential, DoubleFunction.Exponential },
			{ FunctionId.TwoToThePower, DoubleFunction.TwoToThePower },
			{ FunctionId.EightToThePower, DoubleFunction.EightToThePower },
			{ FunctionId.TenToThePower, DoubleFunction.TenToThePower },
			{ FunctionId.SixteenToThePower, DoubleFunction.SixteenToThePower },
			{ FunctionId.NaturalLogarithm, DoubleFunction.NaturalLogarithm },
			{ FunctionId.Logarithm2, DoubleFunction.Logarithm2 },
			{ FunctionId.Logarithm8, DoubleFunction.Logarithm8 },
			{ FunctionId.Logarithm10, DoubleFunction.Logarithm10 },
			{ FunctionId.Logarithm16, DoubleFunction.Logarithm16 },
			{ FunctionId.DegreesToRadians, DoubleFunction.DegreesToRadians },
			{ FunctionId.RadiansToDegrees, DoubleFunction.RadiansToDegrees },
			{ FunctionId.Ceil, DoubleFunction.Ceil },
			{ FunctionId.Floor, DoubleFunction.Floor },
			{ FunctionId.FractionalPart, DoubleFunction.FractionalPart },
			{ FunctionId.Absolute, DoubleFunction.Absolute }
		};

	/// <summary>
	/// Plain indexer lookups with no fallback, unlike the financial lookups, which try several
	/// tables before throwing ArgumentOutOfRangeException.
	/// </summary>
	public static Func<double, double, double> GetOperation(Operator @operator) => OperationsByOperator[@operator];
	public static Func<double, double> GetFunction(FunctionId functionId) => FunctionsByFunctionId[functionId];
}

}
