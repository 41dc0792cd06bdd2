/*
 * Mutable bag of delegates and the operator-precedence flag behind IDependencies. It is passed
 * into every FromDependencies delegate to format, parse and compute values of type T.
 */
namespace Calculator2.Core
{
    public sealed class Dependencies<T> : IDependencies<T>
    {
        public bool OperatorPrecedence { get; set; }

        public GetFunction<T> GetFunction { get; set; }

        public GetOperation<T> GetOperation { get; set; }

        public CalculatePercentage<T> CalculatePercentage { get; set; }

        public Format<T> Format { get; set; }

        public InvariantFormat<T> InvariantFormat { get; set; }

        public TryParse<T> TryParse { get; set; }
    }
}
