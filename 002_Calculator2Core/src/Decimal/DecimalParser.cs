using System.Globalization;

namespace Calculator2.Core.Decimal
{
    /// <summary>
    /// Parses decimal text as typed, including intermediate forms such as "5.", "-0" and "1E+0".
    /// </summary>
    public static class DecimalParser
    {
        private const NumberStyles Styles = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint |
                                            NumberStyles.AllowThousands | NumberStyles.AllowExponent;

        /// <summary>
        /// With no culture given, parsing uses the invariant culture. Only decimal text is read;
        /// the decimal calculators never switch base.
        /// </summary>
        public static bool TryParse(string number, out decimal result,
            NumberBase @base = NumberBase.Decimal, CultureInfo cultureInfo = null) =>
            decimal.TryParse(number, Styles, cultureInfo ?? CultureInfo.InvariantCulture, out result);
    }
}
