/*
 * Injected percentage calculation; Calculation passes the shown value, then the base.
 */
namespace Calculator2.Core
{
	public delegate T CalculatePercentage<T>(T argument, T percentage);
}
