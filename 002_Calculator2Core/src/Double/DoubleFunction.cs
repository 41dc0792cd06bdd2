/*
 * Single-argument functions in double. Domain errors throw ArgumentOutOfRangeException. The
 * reciprocal, inverse and power forms reuse DoubleOperation's Divide, Exponentiate, LogX and
 * NthRoot, and each other, rather than computing again.
 */
using System;
using static Calculator2.Core.Double.DoubleOperation;

namespace Calculator2.Core.Double {

public static class DoubleFunction {
	public static double Negate(double argument) => -argument;

	public static double Square(double argument) => Checked(argument * argument);

	public static double Cube(double argument) => Checked(argument * argument * argument);

	public static double Reciprocal(double argument) => Divide(1, argument);

	/// <summary>
	/// Whole numbers from 0 to 169 only; 170! is beyond the double range.
	/// </summary>
	public static double Factorial(double argument) {
		if (argument < 0 || argument >= 170 || !argument.IsAnInteger()) {
			throw new ArgumentOutOfRangeException();
			}

		var result = 1.0;
		// 0 and 1 skip the loop and return 1; for 5 the loop multiplies 2, 3, 4 and 5 into 120.
		for (var i = 2; i <= Math.Round(argument); i++) {
			result *= i;
			}
		return result;
	}

	public static double Sinh(double argument) => Checked(Math.Sinh(argument));

	public static double Cosh(double argument) => Checked(Math.Cosh(argument));

	/// <summary>
	/// Tanh stays between -1 and 1, so unlike Sinh and Cosh it is not passed through Checked.
	/// </summary>
	public static double Tanh(double argument) => Math.Tanh(argument);

	/// <summary>
	/// Working on the absolute value and then restoring the sign makes the result odd; at 0 the
	/// sign is 0, so the result is 0.
	/// </summary>
	public static double Asinh(double argument) => Math.Sign(argument) * Math.Log(Math.Abs(argument) + Math.Sqrt(argument * argument + 1));

	public static double Acosh(double argument) {
		if (argument < 1) {
			throw new ArgumentOutOfRangeException();
			}

		// At the lower bound of 1, the root is 0 and the result is log 1, which is 0.
		return Math.Log(argument + Math.Sqrt(argument * argument - 1));
	}

	public static double Atanh(double argument) {
		// At 1 the denominator 1 - x is zero, and at -1 the numerator is zero, so only the open
		// interval between them is accepted.
		if (Math.Abs(argument) >= 1) {
			throw new ArgumentOutOfRangeException();
			}

		return 0.5 * Math.Log((1 + argument) / (1 - argument));
	}

	public static double Cosech(double argument) => Reciprocal(Sinh(argument));

	public static double Sech(double argument) => Reciprocal(Cosh(argument));

	public static double Coth(double argument) => Reciprocal(Tanh(argument));

	/// <summary>
	/// Each inverse reciprocal function takes the reciprocal first, so Asech(0.5) is Acosh(2), and
	/// that argument then meets the inner function's domain check.
	/// </summary>
	public static double Acosech(double argument) => Asinh(Reciprocal(argument));

	public static double Asech(double argument) => Acosh(Reciprocal(argument));

	public static double Acoth(double argument) => Atanh(Reciprocal(argument));

	public static double SquareRoot(double argument) {
		if (argument < 0) {
			throw new ArgumentOutOfRangeException();
			}

		return Math.Sqrt(argument);
	}

	public static double CubeRoot(double argument) => NthRoot(argument, 3);

	public static double Exponential(double argument) => Checked(Math.Exp(argument));

	public static double TwoToThePower(double argument) => Exponentiate(2, argument);

	public static double EightToThePower(double argument) => Exponentiate(8, argument);

	public static double TenToThePower(double argument) => Exponentiate(10, argument);

	public static double SixteenToThePower(double argument) => Exponentiate(16, argument);

	public static double NaturalLogarithm(double argument) => LogX(argument, Math.E);

	public static double Logarithm2(double argument) => LogX(argument, 2);

	public static double Logarithm8(double argument) => LogX(argument, 8);

	public static double Logarithm10(double argument) => LogX(argument, 10);

	public static double Logarithm16(double argument) => LogX(argument, 16);

	public static double DegreesToRadians(double argument) => argument * Math.PI / 180;

	public static double RadiansToDegrees(double argument) => argument * 180 / Math.PI;

	public static double Ceil(double argument) => Math.Ceiling(argument);

	public static double Floor(double argument) => Math.Floor(argument);

	/// <summary>
	/// Truncate rounds toward zero, so the sign is kept: -2.75 gives -0.75.
	/// </summary>
	public static double FractionalPart(double argument) => argument - Math.Truncate(argument);

	public static double Absolute(double argument) => Math.Abs(argument);
}

}
