/*
 * Supplies double helpers for near-integer checks and engineering notation. The scientific
 * coefficient and exponent come from splitting the value's invariant E20 text at its E, and
 * ToEngineeringString shifts that pair so the exponent becomes a multiple of three.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Calculator2.Core.Int;

namespace Calculator2.Core.Double {

static class DoubleExtensions {
	const double DoubleTolerance = 0.000000000001;

	public static bool IsAnInteger(this double argument) => Math.Abs(Math.Round(argument) - argument) < DoubleTolerance;

	public static bool IsFactorOf(this double argument, int factor) => Math.Abs(argument % factor) < DoubleTolerance;

	public static double ScientificCoefficient(this double value) => double.Parse(value.ToCoefficientExponentArray()[0], CultureInfo.InvariantCulture);

	public static int ScientificExponent(this double value) => int.Parse(value.ToCoefficientExponentArray()[1], CultureInfo.InvariantCulture);

	public static string ToEngineeringString(this double coefficient, int exponent, int numberOfDecimalPlaces, IFormatProvider culture) {
		// The coefficient is scaled by 10^remainder while the exponent drops by the same amount,
		// so the value is unchanged; e.g. if the remainder is 2 for exponent 5, coefficient 1.5
		// becomes 150.000E+003 at three places.
		var remainder = exponent.RemainderFromLowerModulus(3) % 3;
		var engineeringExponent = exponent - remainder;
		coefficient *= Math.Pow(10, remainder);
		var exponentPrefix = engineeringExponent < 0 ? "E" : "E+";
		var format = $"F{numberOfDecimalPlaces}";
		var formattedCoefficient = coefficient.ToString(format, culture);
		var formattedExponent = engineeringExponent.ToString("000");
		return formattedCoefficient + exponentPrefix + formattedExponent;
	}

	static string[] ToCoefficientExponentArray(this double value) {
		var str = value.ToString("E20", CultureInfo.InvariantCulture);
		return new Regex("E").Split(str);
	}
}

}
