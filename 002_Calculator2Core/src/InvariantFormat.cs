/*
 * Formatting delegates: one reworks number text, the other formats a value in a base.
 */
namespace Calculator2.Core
{
	public delegate string InvariantFormat(string number);

	public delegate string InvariantFormat<in T>(T value, NumberBase numberBase);
}
