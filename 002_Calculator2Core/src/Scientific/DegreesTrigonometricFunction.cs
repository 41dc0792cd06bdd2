/*
 * Evaluates trigonometric functions and their inverses for angles in degrees. At common angles it
 * returns exact values where Math's radian results carry rounding residue, such as 180° giving
 * exactly 0. The reciprocal and inverse-reciprocal functions are built on Sin, Cos, Tan, Asin,
 * Acos and Atan, so those special cases carry over to them.
 */
using Calculator2.Core.Double;
using System;

namespace Calculator2.Core.Scientific
{
	internal static class DegreesTrigonometricFunction
	{
		private const double RadiansPerDegree = Math.PI / 180;

		public static double Sin(double argument)
		{
			// Each test shifts the argument so that a special angle lands on a value checked by
			// IsFactorOf. For example, 390 − 30 = 360 selects 1/2, and 210 + 150 = 360 selects
			// −1/2.
			return argument.IsFactorOf(180) ? 0.0 :
			       (argument - 30).IsFactorOf(360) || (argument - 150).IsFactorOf(360) ? 1.0 / 2 :
			       (argument + 30).IsFactorOf(360) || (argument + 150).IsFactorOf(360) ? -1.0 / 2 :
			       Math.Sin(argument * RadiansPerDegree);
		}

		public static double Cos(double argument)
		{
			return (argument - 90).IsFactorOf(180) ? 0.0 :
			       (argument - 60).IsFactorOf(360) || (argument + 60).IsFactorOf(360) ? 1.0 / 2 :
			       (argument - 120).IsFactorOf(360) || (argument + 120).IsFactorOf(360) ? -1.0 / 2 :
			       Math.Cos(argument * RadiansPerDegree);
		}

		public static double Tan(double argument)
		{
			// At 90° Cos returns exactly 0, so the quotient is infinity rather than a huge finite
			// number. Cot then gives 1 / infinity = 0.
			return Sin(argument) / Cos(argument);
		}

		public static double Asin(double argument)
		{
			return argument == 0.5 ? 30.0 : argument == -0.5 ? -30.0 : Math.Asin(argument) / RadiansPerDegree;
		}

		public static double Acos(double argument)
		{
			return argument == 0.5 ? 60.0 : argument == -0.5 ? 120.0 : Math.Acos(argument) / RadiansPerDegree;
		}

		public static double Atan(double argument)
		{
			return
				argument == -Math.Sqrt(3)
					? -60.0
					: argument == -1 / Math.Sqrt(3) ? -30.0 : argument == 1 / Math.Sqrt(3) ? 30.0 : argument == Math.Sqrt(3) ? 60.0 : Math.Atan(argument) / RadiansPerDegree;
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
			return argument == -2 / Math.Sqrt(3) ? -60.0 : argument == 2 / Math.Sqrt(3) ? 60.0 : Asin(1 / argument);
		}

		public static double Asec(double argument)
		{
			return argument == -2 / Math.Sqrt(3) ? 150.0 : argument == 2 / Math.Sqrt(3) ? 30.0 : Acos(1 / argument);
		}

		public static double Acot(double argument)
		{
			return 90 - Atan(argument);
		}
	}
}
