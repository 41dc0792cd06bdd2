/*
 * Delegate building a calculator once its injected dependencies are supplied.
 */
namespace Calculator2.Core
{
	public delegate Calculator<T> CalculatorFromDependencies<T>(IDependencies<T> dependencies);
}
