using System;

namespace Calculator2.Core.Double {

public static class DoubleOperation {
	public static double Add(double operand1, double operand2) => Checked(operand1 + operand2);

	public static double Subtract(double operand1, double operand2) => Checked(operand1 - operand2);

	public static double Multiply(double operand1, double operand2) => Checked(operand1 * operand2);

	public static double Divide(double operand1, double operand2) {
		if (operand2 == 0) {
			throw new DivideByZeroException();
			}

		return Checked(operand1 / operand2);
	}

	public static double Exponentiate(double operand1, double operand2) {
		if (operand1 == 0 && operand2 < 0) {
			throw new DivideByZeroException();
			}

		return Checked(Math.Pow(operand1, operand2));
	}

	public static double Modulo(double operand1, double operand2) {
		if (operand2 == 0) {
			throw new DivideByZeroException();
			}

		return operand1 % operand2;
	}

	public static double Percentage(double argument, double percentage) => Checked(argument * percentage / 100);

	/// <summary>
	/// The nth root of x; a negative x has a real root only for an odd whole n.
	/// </summary>
	public static double NthRoot(double x, double n) {
		if (n == 0) {
			throw new ArgumentOutOfRangeException();
			}

		if (x < 0) {
			if (!n.IsAnInteger() || n.IsFactorOf(2)) {
				throw new ArgumentOutOfRangeException();
				}

			return -Checked(Math.Pow(-x, 1 / n));
			}

		return Checked(Math.Pow(x, 1 / n));
	}

	public static double LogX(double x, double @base) {
		if (x <= 0 || @base <= 0 || @base == 1) {
			throw new ArgumentOutOfRangeException();
			}

		return Math.Log(x) / Math.Log(@base);
	}

	public static double Permutation(double n, double r) {
		if (r < 0) {
			throw new ArgumentOutOfRangeException();
			}

		// With r greater than n the second factorial gets a negative argument and throws.
		return Checked(DoubleFunction.Factorial(n) / DoubleFunction.Factorial(n - r));
	}

	public static double Combination(double n, double r) => Permutation(n, r) / DoubleFunction.Factorial(r);

	/// <summary>
	/// Turns a non-finite result into the exception the calculator reports: NaN is outside the
	/// domain, infinity is beyond the range.
	/// </summary>
	internal static double Checked(double result) {
		if (double.IsNaN(result)) {
			throw new ArgumentOutOfRangeException();
			}

		if (double.IsInfinity(result)) {
			throw new OverflowException();
			}

		return result;
	}
}

}
