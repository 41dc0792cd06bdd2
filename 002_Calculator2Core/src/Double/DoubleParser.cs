using System.Globalization;

namespace Calculator2.Core.Double {

public static class DoubleParser {
	/// <summary>
	/// Reads typed text such as "5.", "-0" and "1E+0". With no culture given the invariant culture
	/// is used. Text beyond the double range is rejected rather than read as infinity.
	/// </summary>
	public static bool TryParse(string number, out double result, NumberBase @base = NumberBase.Decimal, CultureInfo cultureInfo = null) =>
		double.TryParse(number, NumberStyles.Float | NumberStyles.AllowThousands, cultureInfo ?? CultureInfo.InvariantCulture, out result)
		&& !double.IsInfinity(result);
}

}
