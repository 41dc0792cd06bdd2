/*
 * A unit entry that shows its name and what one of the unit equals in its group's SI unit, and
 * sorts by name.
 */
using System;
using Calculator2.Domain.Units;

namespace Calculator2.Views.MainPage.Calculators.Units.GroupedUnits
{
    public class UnitViewModel : IComparable<UnitViewModel>
    {
        public UnitViewModel(Unit unit, string name)
        {
            UnitIdentifier = unit.Id;
            Name = name;

            var siUnit = Domain.Units.Units.SIUnitForGroup(unit.UnitGroupIdentifier);
            // Converts 1 of this unit into the SI unit of the same group.
            var conversionToSIUnit = new UnitConverter().Convert(1, unit, siUnit);
            // For a unit with symbol km whose conversion gives 1000 in an SI unit with symbol m,
            // the text is "1km = 1000m", with no spaces around the symbols.
            ConversionToSIUnit = $"1{unit.Symbol} = {conversionToSIUnit}{siUnit.Symbol}";
        }

        internal UnitIdentifier UnitIdentifier { get; }
        public string Name { get; }
        public string ConversionToSIUnit { get; }

        public int CompareTo(UnitViewModel other)
        {
            // string.CompareTo compares using the current culture, so the order of units follows
            // the user's culture.
            return Name.CompareTo(other.Name);
        }
    }
}
