/*
 * Renders a calculator's current double value, or its negation through DoubleFunction.Negate, as
 * culture-invariant text.
 */
using System;
using System.Globalization;

namespace Calculator2.Core.Double {

public static class DoubleCalculatorExtensions {
	public static string ValueAsInvariantString(this Calculator<double> calculator) => calculator.Value.ToString(CultureInfo.InvariantCulture);

	public static string NegatedValueAsInvariantString(this Calculator<double> calculator) => DoubleFunction.Negate(calculator.Value).ToString(CultureInfo.InvariantCulture);
}

}
