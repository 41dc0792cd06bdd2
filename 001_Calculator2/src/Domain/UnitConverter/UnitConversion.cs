/*
 * A saved unit conversion made of two unit ids and a starting value. It can render itself as an
 * equation, converting the value with a new UnitConverter and formatting both numbers with the
 * given options. It can also render a display name built from the units' localized strings.
 */
namespace Calculator2.Domain.UnitConverter
{
    using Calculator2.Core;
    using Calculator2.Core.Double;
    using Calculator2.Domain.Units;
    using Calculator2.Views.Resources;

    internal class UnitConversion
    {
        public UnitConversion(
            UnitIdentifier convertFromUnitId,
            UnitIdentifier convertToUnitId,
            double convertFromValue)
        {
            ConvertFromUnitId = convertFromUnitId;
            ConvertToUnitId = convertToUnitId;
            ConvertFromValue = convertFromValue;
        }

        public UnitIdentifier ConvertFromUnitId { get; }

        public UnitIdentifier ConvertToUnitId { get; }

        public double ConvertFromValue { get; }

        public string Conversion(NumberFormatOptions numberFormatOptions)
        {
            var convertFromUnit = Units.Unit(ConvertFromUnitId);
            var convertToUnit = Units.Unit(ConvertToUnitId);
            var convertToValue = new UnitConverter().Convert(ConvertFromValue, convertFromUnit, convertToUnit);

            var convertFromValueFormatted = DoubleFormatter.Format(numberFormatOptions)(ConvertFromValue);
            var convertToValueFormatted = DoubleFormatter.Format(numberFormatOptions)(convertToValue);

            // Symbols follow the numbers directly: values formatted as 2 and 5 with symbols A and
            // B give "2A = 5B".
            return convertFromValueFormatted + convertFromUnit.Symbol + " = " + convertToValueFormatted + convertToUnit.Symbol;
        }

        public string ConstructConversionName(IResourceLoader resourceLoader)
        {
            var convertFromName = resourceLoader.GetUnitString(ConvertFromUnitId);
            var convertToName = resourceLoader.GetUnitString(ConvertToUnitId);

            // The two names are joined with an arrow, as in "A → B".
            return convertFromName + " → " + convertToName;
        }
    }
}
