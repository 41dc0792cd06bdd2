/*
 * Immutable pair of an expression and its result number, both allowed to be null, stored as one
 * history entry.
 */
using JetBrains.Annotations;

namespace Calculator2.Domain.History
{
    public class HistoricCalculation
    {
        public HistoricCalculation([CanBeNull] string expression, [CanBeNull] string number)
        {
            Expression = expression;
            Number = number;
        }

        [CanBeNull]
        public string Expression { get; }

        [CanBeNull]
        public string Number { get; }
    }
}
