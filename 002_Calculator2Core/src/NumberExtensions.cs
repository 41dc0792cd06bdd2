/*
 * Edits the raw text of an entered number, handling the exponent part separately, and formats
 * number strings by inserting digit-group separators and trimming trailing zeros. Callers use the
 * first group to edit an entry during typing and the second group for display.
 */
using System;

namespace Calculator2.Core
{
    internal static class NumberExtensions
    {
        private const string Zero = "0";

        private const string NegativeSign = "-";

        private const string PositiveSign = "+";

        public static string RemoveLast(this string number, out bool replacedWithZero)
        {
            replacedWithZero = false;
            // A trailing "E+0" or "E-0" is removed as a whole, so "1E+0" becomes "1".
            var length = number.EndsWith("E+0") || number.EndsWith("E-0") ? 3 : 1;
            var newValue = number.Substring(0, number.Length - length);
            // A lone "-" or empty text becomes "0" and reports the reset: "5" → "0" and "-5" →
            // "0". An exponent left without digits gets a 0, so "1E+5" → "1E+" → "1E+0".
            if (newValue.Length == 0 || (newValue.Length == 1 && newValue.StartsWith(NegativeSign)))
            {
                newValue = Zero;
                replacedWithZero = true;
            }
            else if (newValue.EndsWith("E" + PositiveSign) || newValue.EndsWith("E" + NegativeSign))
            {
                newValue += Zero;
            }
            return newValue;
        }

        public static string Negate(this string number)
        {
            if (!number.Contains("E"))
            {
                // Plain numbers toggle a leading minus sign: "5" → "-5" and "-5" → "5".
                return number.Contains(NegativeSign)
                    ? number.Replace(NegativeSign, string.Empty)
                    : NegativeSign + number;
            }

            // With an exponent, only the exponent's sign is toggled, so "2E+5" → "2E-5" and the
            // mantissa is left alone.
            var values = number.Split('E');
            var fraction = values[0];
            var exponent = values[1];
            exponent = exponent.Contains(NegativeSign)
                ? exponent.Replace(NegativeSign, PositiveSign)
                : exponent.Replace(PositiveSign, NegativeSign);
            return fraction + "E" + exponent;
        }

        public static string RemoveLeadingZero(this string number)
        {
            // Removes one redundant leading zero: "05" → "5" and "-05" → "-5". "0", "0." and "0E"
            // are kept, so the text can still continue to a fraction or an exponent.
            if (number.StartsWith("0") && number != "0" && !number.StartsWith("0.") && !number.StartsWith("0E"))
            {
                return number.Substring(1);
            }

            if (number.StartsWith("-0") && number != "-0" && !number.StartsWith("-0.") && !number.StartsWith("-0E"))
            {
                return number.Remove(1, 1);
            }

            return number;
        }

        public static string RemoveLeadingZeroInExponent(this string number)
        {
            // Ignored while the exponent is only "+0" or "-0", so that the next digit can replace
            // that zero.
            if (number.Contains("E+0") && !number.EndsWith("E+0"))
            {
                return number.Replace("E+0", "E+");
            }

            if (number.Contains("E-0") && !number.EndsWith("E-0"))
            {
                return number.Replace("E-0", "E-");
            }

            return number;
        }

        /// <summary>
        /// Inserts separators leftwards from the end of the integer part. After the first group the
        /// next size in groupSizes is used, the last size repeats, and a size of 0 stops grouping.
        /// For example, "12345678" with sizes [3,2] gives "1,23,45,678", and with [3] it gives
        /// "12,345,678". The loop condition keeps a separator from following a leading minus, so
        /// "-1234" gives "-1,234".
        /// </summary>
        public static string AddDigitGroupingSeparators(this string number, string groupSeparator, string decimalSeparator, int[] groupSizes)
        {
            var indexOfFirstDigit = number.IndexOfFirstDigit();
            var groupIndex = 0;
            var indexOfFirstGroup = number.LengthOfIntegerPart(decimalSeparator) - groupSizes[groupIndex];
            var i = indexOfFirstGroup;
            while (i > indexOfFirstDigit)
            {
                number = number.Insert(i, groupSeparator);
                if (groupIndex < groupSizes.Length - 1)
                {
                    if (groupSizes[groupIndex + 1] == 0)
                    {
                        break;
                    }
                    groupIndex++;
                }
                i -= groupSizes[groupIndex];
            }
            return number;
        }

		public static string RemoveTrailingZerosFromScientificNumberAfterDecimalPoint(this string number, string decimalSeparator)
		{
		    // Numbers without a decimal separator are returned as they are, so integer zeros such
		    // as "100" are never trimmed.
		    if (!number.Contains(decimalSeparator))
			{
				return number;
			}

			var indexOfFirstExponentDigit = number.IndexOfExponentPrefix();
			if (indexOfFirstExponentDigit == -1)
			{
			    return number.RemoveTrailingZerosAfterDecimalPoint(decimalSeparator);
			}

			// Only the mantissa is trimmed, so "1.500E+10" → "1.5E+10". The exponent's own zeros
			// stay.
			var fraction = number.Substring(0, indexOfFirstExponentDigit);
			var exponent = number.Substring(indexOfFirstExponentDigit);
			return fraction.RemoveTrailingZerosAfterDecimalPoint(decimalSeparator) + exponent;
		}

	    private static string RemoveTrailingZerosAfterDecimalPoint(this string number, string decimalSeparator)
	    {
	        // "2.500" → "2.5" and "3.00" → "3." → "3". The separator is removed once no fractional
	        // digits are left.
	        while (number.EndsWith("0"))
	        {
	            number = number.Remove(number.Length - 1);
	        }
	        if (number.EndsWith(decimalSeparator))
	        {
	            number = number.Replace(decimalSeparator, string.Empty);
	        }
	        return number;
	    }

		private static int LengthOfIntegerPart(this string number, string decimalSeparator)
		{
			var indexOfDecimalPoint = number.IndexOfDecimalPoint(decimalSeparator);
			if (indexOfDecimalPoint != -1)
			{
				return indexOfDecimalPoint;
			}

			// With neither a separator nor an exponent, the whole text counts as the integer part.
			var indexOfExponentPrefix = number.IndexOfExponentPrefix();
			return indexOfExponentPrefix == -1
				? number.Length
				: indexOfExponentPrefix;
		}

		private static int IndexOfDecimalPoint(this string number, string decimalSeparator) =>
			number.LastIndexOf(decimalSeparator, StringComparison.CurrentCulture);

		/// <summary>
		/// Returns -1 when neither "E+" nor "E-" occurs, and otherwise the last position of either.
		/// </summary>
		private static int IndexOfExponentPrefix(this string number) =>
			Math.Max(number.LastIndexOf("E+", StringComparison.Ordinal), number.LastIndexOf("E-", StringComparison.Ordinal));

		private static int IndexOfFirstDigit(this string number)
		{
			var indexOfFirstDigit = 0;
			if (number.StartsWith("-"))
			{
				indexOfFirstDigit = 1;
			}
			return indexOfFirstDigit;
		}
	}
}
