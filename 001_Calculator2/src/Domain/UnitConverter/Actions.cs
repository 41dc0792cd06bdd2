/*
 * Unit converter actions. ActionTransformers replaces SetConvertFromOrToUnitAction with
 * SetConvertFromUnitAction or SetConvertToUnitAction before it reaches the reducer.
 * SetUnitConversionAction loads a whole conversion, and SwitchUnitConversionAction swaps the two
 * units.
 */
namespace Calculator2.Domain.UnitConverter
{
    using Flux;
    using Calculator2.Domain.Units;

    internal class SetConvertFromOrToUnitAction : IReduxAction
    {
        public SetConvertFromOrToUnitAction(UnitIdentifier unitIdentifier)
        {
            UnitIdentifier = unitIdentifier;
        }

        public UnitIdentifier UnitIdentifier { get; }
    }

    internal class SetConvertFromUnitAction : IReduxAction
    {
        public SetConvertFromUnitAction(UnitIdentifier unitIdentifier)
        {
            UnitIdentifier = unitIdentifier;
        }

        public UnitIdentifier UnitIdentifier { get; }
    }

    internal class SetConvertToUnitAction : IReduxAction
    {
        public SetConvertToUnitAction(UnitIdentifier unitIdentifier)
        {
            UnitIdentifier = unitIdentifier;
        }

        public UnitIdentifier UnitIdentifier { get; }
    }

    /// <summary>
    /// Only the two unit ids of the conversion reach the model; the reducer does not keep its
    /// from-value.
    /// </summary>
    internal class SetUnitConversionAction : IReduxAction
    {
        public SetUnitConversionAction(UnitConversion unitConversion)
        {
            this.UnitConversion = unitConversion;
        }

        public UnitConversion UnitConversion { get; }
    }

    internal class SwitchUnitConversionAction : IReduxAction
    {
    }
}
