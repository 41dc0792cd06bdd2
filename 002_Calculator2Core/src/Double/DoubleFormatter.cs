/*
 * Turns doubles into display strings using NumberFormatOptions and the current culture's
 * NumberFormatInfo. Format returns a closure that handles infinity and NaN first, then dispatches
 * on options.NumberFormat to one of four private formatters, each of which may pass its text
 * through the shared grouping and trailing-zero helpers. FormatInvariantNumber instead takes text
 * written with the calculator's decimal-point symbol and rewrites it for the culture.
 * CurrentCulture is read on each call of the closures, so a culture change affects the next result
 * without rebuilding them.
 */
using System;
using System.Globalization;

namespace Calculator2.Core.Double {

public static class DoubleFormatter {
	public static InvariantFormat FormatInvariantNumber(NumberFormatOptions options) => number => {
			var numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;
			var str = number.Replace(NumberKey.DecimalPoint.Symbol(), numberFormatInfo.NumberDecimalSeparator);
			return ApplyDigitGroupingByPreference(str, numberFormatInfo, options);
			};

	public static string InvariantFormat(double value, NumberBase @base = NumberBase.Decimal) => value.ToString(CultureInfo.InvariantCulture);
			
	/// <summary>
	/// Infinity and NaN are answered first because their invariant text contains no E, so the
	/// engineering path, which indexes the part after E, would fail on them.
	/// </summary>
	public static Format<double> Format(NumberFormatOptions options) => value => {
			var numberFormatInfo = CultureInfo.CurrentCulture.NumberFormat;

			if (double.IsPositiveInfinity(value)) return numberFormatInfo.PositiveInfinitySymbol;
			if (double.IsNegativeInfinity(value)) return numberFormatInfo.NegativeInfinitySymbol;
			if (double.IsNaN(value)) return numberFormatInfo.NaNSymbol;

			switch (options.NumberFormat) {
				case NumberFormat.FixedPoint:
					return ToFixedPointFormat(value, numberFormatInfo, options);
				case NumberFormat.Scientific:
					return ToScientificFormat(value, numberFormatInfo, options);
				case NumberFormat.Engineering:
					return ToEngineeringFormat(value, numberFormatInfo, options);
				default:
					return ToAutomaticFormat(value, numberFormatInfo, options);
				}
			};

	static string ToFixedPointFormat(double value, NumberFormatInfo numberFormatInfo, NumberFormatOptions options) {
		// From 1e15 in magnitude upward the E specifier is used instead of F; e.g. 1234.5 with two
		// places gives 1234.50 before grouping and zero trimming.
		var formatSpecifier = Math.Abs(value) >= 1000000000000000.0 ? "E" : "F";
		var format = $"{formatSpecifier}{options.NumberOfDecimalPlaces}";
		var formatted = value.ToString(format, numberFormatInfo);
		var normalized = ApplyDigitGroupingByPreference(formatted, numberFormatInfo, options);
		return RemoveTrailingZerosByPreference(normalized, numberFormatInfo, options);
	}

	/// <summary>
	/// Scientific text goes through zero trimming only, never through digit grouping.
	/// </summary>
	static string ToScientificFormat(double value, NumberFormatInfo numberFormatInfo, NumberFormatOptions options) {
		var format = $"E{options.NumberOfDecimalPlaces}";
		var formatted = value.ToString(format, numberFormatInfo);
		return RemoveTrailingZerosByPreference(formatted, numberFormatInfo, options);
	}

	static string ToEngineeringFormat(double value, NumberFormatInfo numberFormatInfo, NumberFormatOptions options) {
		var coefficient = value.ScientificCoefficient();
		var exponent = value.ScientificExponent();
		var formatted = coefficient.ToEngineeringString(exponent, options.NumberOfDecimalPlaces, numberFormatInfo);
		return RemoveTrailingZerosByPreference(formatted, numberFormatInfo, options);
	}

	static string ToAutomaticFormat(double value, NumberFormatInfo numberFormatInfo, NumberFormatOptions options) {
		// G14 keeps at most 14 significant digits and lets .NET choose fixed or exponent form; G
		// already omits trailing zeros, so only grouping follows.
		var formatted = value.ToString("G14", numberFormatInfo);
		return ApplyDigitGroupingByPreference(formatted, numberFormatInfo, options);
	}

	static string RemoveTrailingZerosByPreference(string number, NumberFormatInfo numberFormatInfo, NumberFormatOptions options) {
		if (!options.RemoveTrailingZeros) {
			return number;
			}

		return number.RemoveTrailingZerosFromScientificNumberAfterDecimalPoint(numberFormatInfo.NumberDecimalSeparator);
	}

	static string ApplyDigitGroupingByPreference(string number, NumberFormatInfo numberFormatInfo, NumberFormatOptions options) {
		if (!options.IsDigitGroupingOn) {
			return number;
			}

		return number.AddDigitGroupingSeparators(numberFormatInfo.NumberGroupSeparator, numberFormatInfo.NumberDecimalSeparator, numberFormatInfo.NumberGroupSizes);
	}
}

}
