/*
 * Delegate parsing number text in a given base and culture, decimal by default.
 */
using System.Globalization;

namespace Calculator2.Core
{
	public delegate bool TryParse<T>(string number, out T value, NumberBase numberBase = NumberBase.Decimal, CultureInfo cultureInfo = null);
}
