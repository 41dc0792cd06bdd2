/*
 * Holds the unit converter's from and to unit ids and keeps them in one unit group. The
 * constructor enforces this, and the With methods return new models that go through it. Convert
 * turns a value in the from-unit into the to-unit.
 */
namespace Calculator2.Domain.UnitConverter
{
    using Calculator2.Domain.Units;

    internal class UnitConverterModel
    {
        public UnitConverterModel(
            UnitIdentifier convertFromUnitId,
            UnitIdentifier convertToUnitId)
        {
            ConvertFromUnitId = convertFromUnitId;

            var convertFromUnit = Units.Unit(convertFromUnitId);
            var convertToUnit = Units.Unit(convertToUnitId);

            // A to-unit from another group is replaced by the SI unit of the from-unit's group,
            // which can be the from-unit itself.
            ConvertToUnitId = convertFromUnit.UnitGroupIdentifier == convertToUnit.UnitGroupIdentifier
                ? convertToUnitId
                : Units.SIUnitForGroup(convertFromUnit.UnitGroupIdentifier).Id;
        }

        public UnitConverterModel(UnitConversion unitConversion)
            : this(unitConversion.ConvertFromUnitId, unitConversion.ConvertToUnitId)
        {
        }

        public UnitIdentifier ConvertFromUnitId { get; }

        public UnitIdentifier ConvertToUnitId { get; }

        public Unit ConvertFromUnit => Units.Unit(ConvertFromUnitId);

        public Unit ConvertToUnit => Units.Unit(ConvertToUnitId);

        public UnitConverterModel WithConvertFromUnit(UnitIdentifier convertFromUnitId)
        {
            return new UnitConverterModel(convertFromUnitId, ConvertToUnitId);
        }

        public UnitConverterModel WithConvertToUnit(UnitIdentifier convertToUnitId)
        {
            UnitGroupIdentifier convertToUnitGroupId = Units.Unit(convertToUnitId).UnitGroupIdentifier;

            // Here the new to-unit wins: if the current from-unit is in another group, it is reset
            // to the SI unit of the new group, so the constructor then keeps the to-unit.
            return new UnitConverterModel(
                ConvertFromUnit.UnitGroupIdentifier != convertToUnitGroupId 
                    ? Units.SIUnitForGroup(convertToUnitGroupId).Id
                    : ConvertFromUnitId,
                convertToUnitId);
        }

        public double Convert(double value)
        {
            return new UnitConverter().Convert(value, ConvertFromUnit, ConvertToUnit);
        }
    }
}
