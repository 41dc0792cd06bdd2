/*
 * Delegate building a NumberConstructor from the injected dependencies.
 */
namespace Calculator2.Core
{
	internal delegate NumberConstructor<T> NumberConstructorFromDependencies<T>(IDependencies<T> dependencies);
}
