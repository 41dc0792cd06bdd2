/*
 * Holds one unit's group, its symbol and the data UnitConverter uses to map it to and from an SI
 * value.
 */
namespace Calculator2.Domain.Units
{
    public class Unit
    {
        public UnitIdentifier Id { get; }

        public UnitGroupIdentifier UnitGroupIdentifier { get; }

        public double Value { get; } //This is the SI comparison

        public double Offset { get; }

        public string Symbol { get; }

        /// <summary>
        /// When true, the SI value is Value divided by the input, and Offset is not used.
        /// </summary>
        public bool IsReciprocalConversion { get; }

        public Unit(UnitGroupIdentifier unitGroupIdentifier, UnitIdentifier id, string symbol, double value, double offset = 0, bool reciprocalConversion = false)
        {
            Id = id;
            UnitGroupIdentifier = unitGroupIdentifier;
            Value = value;
            Symbol = symbol;
            Offset = offset;
            IsReciprocalConversion = reciprocalConversion;
        }
    }
}
