/*
 * Computes the next history list from the current list and an action, always returning an
 * immutable list so earlier states stay intact. Loading appends saved entries, a successful equals
 * appends the current expression and number, deletes remove one entry or clear everything, and any
 * other action returns the same list.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Flux;
using JetBrains.Annotations;
using Calculator2.Domain.Calculator;
using static Calculator2.Domain.Calculator.CalculationActionStatus;

namespace Calculator2.Domain.History
{
    [SuppressMessage("ReSharper", "ParameterHidesMember")]
    internal static class Reducers
    {
        /// <summary>
        /// A failed equals (any status other than Success) records nothing. Remove drops only the
        /// first matching entry. HistoricCalculation does not override Equals, so a match means the
        /// same instance, and an absent entry leaves the list unchanged.
        /// </summary>
        [NotNull]
        public static ImmutableList<HistoricCalculation> Reduce([NotNull] ImmutableList<HistoricCalculation> model,
            [NotNull] IReduxAction action, [NotNull] string expression, [NotNull] string number,
            CalculationActionStatus status) => action switch
            {
                LoadHistoryAction loadHistoryAction => model.AddRange(loadHistoryAction.HistoricCalculations),
                EqualsAction _ => status == Success
                    ? model.Add(new HistoricCalculation(expression, number))
                    : model,
                DeleteHistoricCalculationAction deleteHistoricCalculationAction => model.Remove(
                    deleteHistoricCalculationAction.HistoricCalculation),
                DeleteHistoryAction _ => model.Clear(),
                _ => model
            };
    }
}
