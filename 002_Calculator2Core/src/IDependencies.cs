/*
 * Injected evaluation services: precedence flag, function and operation lookup, percentage,
 * display and invariant formatting, and parsing.
 */
namespace Calculator2.Core
{
	public interface IDependencies<T>
	{
		bool OperatorPrecedence { get; }

		GetFunction<T> GetFunction { get; }

		GetOperation<T> GetOperation { get; }

		CalculatePercentage<T> CalculatePercentage { get; }

		Format<T> Format { get; }

		InvariantFormat<T> InvariantFormat { get; }

		TryParse<T> TryParse { get; }
	}
}
