/*
 * Angle units for trigonometric functions; Degrees is the zero value.
 */
namespace Calculator2.Core.Scientific
{
	public enum AngleMode
	{
		Degrees,

		Radians,

		Gradians
	}
}
