/*
 * Kinds of key press the calculator distinguishes; Default is the zero value.
 */
namespace Calculator2.Core
{
	internal enum ClickType
	{
		Default,

		Equals,

		Operator,

		DisplayModifier,

        DisplayAppender,

		FirstDisplayClear,

		SubsequentDisplayClear
	}
}
