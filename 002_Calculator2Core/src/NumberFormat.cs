/*
 * Display styles for numbers; Automatic is the zero value.
 */
namespace Calculator2.Core
{
	public enum NumberFormat
	{
		Automatic,

		FixedPoint,

		Scientific,

		Engineering,

		Fraction
	}
}
