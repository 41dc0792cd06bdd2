/*
 * Parses text in the base the calculator displays. Decimal text goes through long.TryParse with a
 * sign and thousands separators allowed. Other bases drop the display's group spaces and use
 * Convert.ToInt64, and its overflow, format and argument exceptions become false.
 */
using System;
using System.Globalization;

namespace Calculator2.Core.Long
{
    public static class LongParser
    {
        public static bool TryParse(string number, out long result,
            NumberBase @base = NumberBase.Decimal, CultureInfo cultureInfo = null)
        {
            // With no culture given, invariant rules apply, so ',' is the thousands separator.
            cultureInfo = cultureInfo ?? CultureInfo.InvariantCulture;

            if (@base == NumberBase.Decimal)
            {
                return long.TryParse(number, NumberStyles.AllowLeadingSign | NumberStyles.AllowThousands, cultureInfo,
                    out result);
            }

            result = 0;

            try
            {
                // With base 16, "FF FF" becomes "FFFF", which is 65535.
                result = Convert.ToInt64(number.Replace(" ", ""), @base.Value());
                return true;
            }
            catch (OverflowException)
            {
                return false;
            }
            catch (FormatException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
