/*
 * Evaluates trigonometric functions and their inverses for angles in gradians, with 400 to a full
 * turn. Results are snapped to exact values at selected angles, and the reciprocal forms are built
 * on the basic functions.
 */
using Calculator2.Core.Double;
using System;

namespace Calculator2.Core.Scientific
{
	internal static class GradiansTrigonometricFunction
	{
		private const double RadiansPerGradian = Math.PI / 200;

		public static double Sin(double argument)
		{
			// 30° is 100/3 gradians, which is not a whole number, so the argument is tripled
			// before testing, and 1200 is three full turns of 400. For example, 100/3 + 400
			// tripled is 1300, and 1300 − 100 = 1200 selects 1/2.
			return argument.IsFactorOf(200) ? 0.0 :
			       (argument * 3 - 100).IsFactorOf(1200) || (argument * 3 - 500).IsFactorOf(1200) ? 1.0 / 2 :
			       (argument * 3 + 100).IsFactorOf(1200) || (argument * 3 + 500).IsFactorOf(1200) ? -1.0 / 2 :
			       Math.Sin(argument * RadiansPerGradian);
		}

		public static double Cos(double argument)
		{
			return (argument - 100).IsFactorOf(200) ? 0.0 :
			       (argument * 3 - 200).IsFactorOf(1200) || (argument * 3 + 200).IsFactorOf(1200) ? 1.0 / 2 :
			       (argument * 3 - 400).IsFactorOf(1200) || (argument * 3 + 400).IsFactorOf(1200) ? -1.0 / 2 :
			       Math.Cos(argument * RadiansPerGradian);
		}

		public static double Tan(double argument)
		{
			return Sin(argument) / Cos(argument);
		}

		public static double Asin(double argument)
		{
			return argument == -1 ? -100.0 : argument == 1 ? 100.0 : Math.Asin(argument) / RadiansPerGradian;
		}

		public static double Acos(double argument)
		{
			return argument == 0 ? 100.0 : argument == -1 ? 200.0 : Math.Acos(argument) / RadiansPerGradian;
		}

		public static double Atan(double argument)
		{
			// Infinite input maps to exactly ±100, a quarter turn, instead of the converted radian
			// result.
			return double.IsNegativeInfinity(argument) ? -100.0 : double.IsPositiveInfinity(argument) ? 100.0 : Math.Atan(argument) / RadiansPerGradian;
		}

		public static double Cosec(double argument)
		{
			return 1 / Sin(argument);
		}

		public static double Sec(double argument)
		{
			return 1 / Cos(argument);
		}

		public static double Cot(double argument)
		{
			return 1 / Tan(argument);
		}

		public static double Acosec(double argument)
		{
			return Asin(1 / argument);
		}

		public static double Asec(double argument)
		{
			return Acos(1 / argument);
		}

		public static double Acot(double argument)
		{
			// Acot(1) is pinned to exactly 50. Other inputs use 100 − Atan, which gives results
			// from 0 to 200.
			return argument == 1 ? 50.0 : 100 - Atan(argument);
		}
	}
}
