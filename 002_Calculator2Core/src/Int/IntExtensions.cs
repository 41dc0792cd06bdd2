/*
 * Parity tests and a non-negative remainder for ints.
 */
using System;

namespace Calculator2.Core.Int
{
    internal static class IntExtensions
    {
        public static bool IsOdd(this int argument) => !argument.IsEven();
        public static bool IsEven(this int argument) => 2 * (argument / 2) == argument;

        public static int RemainderFromLowerModulus(this int argument, int modulus)
        {
            var correspondingLowestModulus = Math.Abs(argument % modulus);
            if (argument >= 0)
            {
                return correspondingLowestModulus;
            }

            // For a negative argument the remainder counts up from the modulus, for example -7
            // with modulus 3: |-7 % 3| is 1, giving 3 - 1 = 2.
            return Math.Abs(modulus - correspondingLowestModulus);
        }
    }
}
