/*
 * Draws a 64-bit value by filling eight random bytes and reinterpreting them.
 */
using System;

namespace Calculator2.Core
{
	public static class RandomExtensions
	{
		public static long NextLong(this Random random)
		{
			var bytes = new byte[8];
			random.NextBytes(bytes);
			return BitConverter.ToInt64(bytes, 0);
		}
	}
}
