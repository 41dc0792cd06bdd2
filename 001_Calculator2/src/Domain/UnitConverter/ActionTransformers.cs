/*
 * Resolves a SetConvertFromOrToUnitAction into a from-unit or to-unit action, depending on which
 * side the units calculator state has selected. Every other action passes through unchanged.
 */
namespace Calculator2.Domain.UnitConverter
{
    using Flux;

    internal static class ActionTransformers
    {
        public static IReduxAction Transform(IReduxAction action, State state)
        {
            if (action is SetConvertFromOrToUnitAction a)
            {
                return state.CalculatorPageState.UnitsCalculator.IsConvertFromSelected
                    ? (IReduxAction)new SetConvertFromUnitAction(a.UnitIdentifier)
                    : new SetConvertToUnitAction(a.UnitIdentifier);
            }

            return action;
        }
    }
}
