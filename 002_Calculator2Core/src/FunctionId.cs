/*
 * Identifies the unary functions a Calculation stacks in FunctionIds. GetFunction maps each
 * identifier to its implementation, while the Symbol and Expression extensions give its display
 * text. The members fall into algebraic, trigonometric, hyperbolic, power and logarithm, rounding,
 * financial and programming groups.
 */
namespace Calculator2.Core
{
	public enum FunctionId
	{
		Identity,

		Square,

		Cube,

		Reciprocal,

		Factorial,

		Sin,

		Cos,

		Tan,

		Asin,

		Acos,

		Atan,

		Cosec,

		Sec,

		Cot,

		Acosec,

		Asec,

		Acot,

		Sinh,

		Cosh,

		Tanh,

		Asinh,

		Acosh,

		Atanh,

		Cosech,

		Sech,

		Coth,

		Acosech,

		Asech,

		Acoth,

		SquareRoot,

		CubeRoot,

		Exponential,

		TwoToThePower,

		EightToThePower,

		TenToThePower,

		SixteenToThePower,

		NaturalLogarithm,

		Logarithm2,

		Logarithm8,

		Logarithm10,

		Logarithm16,

		DegreesToRadians,

		RadiansToDegrees,

		Ceil,

		Floor,

		FractionalPart,

		Absolute,

		Negate,

		PresentValueOfPerpetuity,

		PerpetuityPayment,

        PeriodsToYears,

        YearsToPeriods,

        // --- Programming
        Not,

        RotateLeft,

        RotateRight,
    }
}
