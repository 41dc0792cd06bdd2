/*
 * Number bases for entry and display; Decimal is the zero value.
 */
namespace Calculator2.Core
{
	public enum NumberBase
	{
		Decimal,

		Hexadecimal,

		Octal,

		Binary
	}
}
