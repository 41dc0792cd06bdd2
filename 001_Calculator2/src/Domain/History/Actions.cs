/*
 * Defines the three actions the history reducer matches on: load a batch of saved calculations,
 * delete one calculation, or clear the whole history. Each action carries only the data its
 * reducer branch needs.
 */
using Calculator2.Domain.Calculator;
using Flux;
using JetBrains.Annotations;

namespace Calculator2.Domain.History
{
    internal class
        LoadHistoryAction : IReduxAction
    {
        /// <summary>
        /// The sequence is kept as given. The history reducer appends it with AddRange, so it is
        /// enumerated there.
        /// </summary>
        public LoadHistoryAction(
            [NotNull] System.Collections.Generic.IEnumerable<HistoricCalculation> historicCalculations) =>
            HistoricCalculations = historicCalculations;

        [NotNull]
        public System.Collections.Generic.IEnumerable<HistoricCalculation> HistoricCalculations { get; }
    }

    internal class DeleteHistoricCalculationAction : IReduxAction
    {
        public DeleteHistoricCalculationAction([NotNull] HistoricCalculation historicCalculation) =>
            HistoricCalculation = historicCalculation;

        [NotNull]
        public HistoricCalculation HistoricCalculation { get; }
    }

    internal class DeleteHistoryAction : IReduxAction
    {
    }
}
