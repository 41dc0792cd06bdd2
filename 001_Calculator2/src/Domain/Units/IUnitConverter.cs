/*
 * Converts a double value from one Unit to another.
 */
namespace Calculator2.Domain.Units
{
    public interface IUnitConverter
    {
        double Convert(double value, Unit convertFromUnit, Unit convertToUnit);
    }
}
