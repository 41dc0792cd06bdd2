/*
 * Converts between two units by mapping the input to an SI value with the source unit and then
 * back out with the target unit.
 */
using System;

namespace Calculator2.Domain.Units
{
    public class UnitConverter : IUnitConverter
    {

        public double Convert(double value, Unit convertFromUnit, Unit convertToUnit)
        {
            return ConvertFromSIValue(ConvertToSIValue(value, convertFromUnit), convertToUnit);
        }

        private static double ConvertToSIValue(double value, Unit unit)
        {
           if (!unit.IsReciprocalConversion)
            {
                // Example: with Value 2 and Offset 5, an input of 3 becomes 11; the reverse
                // direction gives (11 - 5) / 2 = 3.
                return value * unit.Value + unit.Offset;
            }

            return unit.Value / value;
        }

        private static double ConvertFromSIValue(double value, Unit unit)
        {
            if (!unit.IsReciprocalConversion)
            {
                return (value - unit.Offset) / unit.Value;
            }

            return unit.Value / value;
        }
    }
}
