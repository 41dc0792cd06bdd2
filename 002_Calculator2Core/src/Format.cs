/*
 * Delegate that turns a value into display text.
 */
namespace Calculator2.Core
{
	public delegate string Format<in T>(T value);
}
