/*
 * Evaluates trigonometric functions in radians. Sin and Cos convert the argument to degrees only
 * to detect the same special angles as the degree version, while the inverse functions return
 * Math's results directly.
 */
using Calculator2.Core.Double;
using System;

namespace Calculator2.Core.Scientific
{
	internal static class RadiansTrigonometricFunction
	{
		private const double RadiansPerDegree = Math.PI / 180;
		public static double Sin(double argument)
		{
			// The degree value is used only for the tests, and the fallback still calls Math.Sin
			// on the original radian argument.
			var argumentAsDegrees = argument / RadiansPerDegree;
			return argumentAsDegrees.IsFactorOf(180) ? 0.0 :
			       (argumentAsDegrees - 30).IsFactorOf(360) || (argumentAsDegrees - 150).IsFactorOf(360) ? 1.0 / 2 :
			       (argumentAsDegrees + 30).IsFactorOf(360) || (argumentAsDegrees + 150).IsFactorOf(360) ? -1.0 / 2 :
			       Math.Sin(argument);
		}

		public static double Cos(double argument)
		{
			var argumentAsDegrees = argument / RadiansPerDegree;
			return (argumentAsDegrees - 90).IsFactorOf(180) ? 0.0 :
			       (argumentAsDegrees - 60).IsFactorOf(360) || (argumentAsDegrees + 60).IsFactorOf(360) ? 1.0 / 2 :
			       (argumentAsDegrees - 120).IsFactorOf(360) || (argumentAsDegrees + 120).IsFactorOf(360) ? -1.0 / 2 :
			       Math.Cos(argument);
		}

		public static double Tan(double argument)
		{
			return Sin(argument) / Cos(argument);
		}

		public static double Asin(double argument)
		{
			return Math.Asin(argument);
		}

		public static double Acos(double argument)
		{
			return Math.Acos(argument);
		}

		public static double Atan(double argument)
		{
			return Math.Atan(argument);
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
			// Returns results between 0 and π, not Atan's range of −π/2 to π/2. For example,
			// Acot(−1) is π/2 + π/4 = 3π/4.
			return Math.PI / 2 - Atan(argument);
		}
	}
}
