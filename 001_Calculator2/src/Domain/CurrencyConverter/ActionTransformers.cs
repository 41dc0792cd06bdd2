/*
 * Rewrites a SetConvertFromOrToCurrencyAction into the from or to action, according to which side
 * the calculator state has selected. Every other action passes through unchanged.
 */
using Flux;

namespace Calculator2.Domain.CurrencyConverter
{
    internal static class ActionTransformers
    {
        public static IReduxAction Transform(IReduxAction action, State state)
        {
            switch (action)
            {
                case SetConvertFromOrToCurrencyAction setConvertFromOrToCurrencyAction:
                    // The cast gives both branches of the conditional a common type.
                    return state.CalculatorPageState.CurrencyCalculator.IsConvertFromSelected
                        ? new SetConvertFromCurrencyAction(setConvertFromOrToCurrencyAction.CurrencyCode)
                        : (IReduxAction)new SetConvertToCurrencyAction(setConvertFromOrToCurrencyAction.CurrencyCode);

                default:
                    return action;
            }
        }
    }
}
