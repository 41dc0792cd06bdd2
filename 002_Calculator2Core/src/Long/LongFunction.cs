/*
 * Unary functions for the long calculator. Not, RotateLeft and RotateRight work on a 64-bit
 * BitArray or 64-character binary text, so negative values are handled as two's complement. Powers
 * and logarithms delegate to LongOperation and share its double-based rounding.
 */
using System;

namespace Calculator2.Core.Long
{
    public static class LongFunction
    {
        private const int WordLength = 64;

        public static long Negate(long argument) => -argument;

        public static long Not(long argument)
        {
            var bitArray = argument.ToBitArray();
            bitArray.Not();
            return bitArray.ToLong();
        }

        public static long RotateLeft(long argument)
        {
            var binary = Convert.ToString(argument, 2).PadLeft(WordLength, '0');
            // The leading character moves to the end, so a set sign bit wraps round to bit 0 and 1
            // becomes 2.
            var rotateLeft = binary.Substring(1) + binary.Substring(0, 1);
            return Convert.ToInt64(rotateLeft, 2);
        }

        public static long RotateRight(long argument)
        {
            var binary = Convert.ToString(argument, 2).PadLeft(WordLength, '0');
            // Index 63 is the least significant bit and moves to the front, so rotating 1 right
            // yields long.MinValue.
            var rotateRight = binary.Substring(63, 1) + binary.Substring(0, 63);
            return Convert.ToInt64(rotateRight, 2);
        }

        public static long Square(long argument) => argument * argument;

        public static long Cube(long argument) => argument * argument * argument;

        public static long Factorial(long argument)
        {
            // Values from 21 upward overflow long; the product is checked, so they throw
            // OverflowException rather than wrap.
            if (argument < 0 || argument >= 170)
            {
                throw new ArgumentOutOfRangeException();
            }

            // Recursion ends at 0 or 1, both giving 1, so Factorial(5) is 5 * 4 * 3 * 2 * 1 = 120.
            return argument > 1 ? checked(argument * Factorial(argument - 1)) : 1L;
        }

        public static long Absolute(long argument) => Math.Abs(argument);

        /// <summary>
        /// Exponentiate goes through Math.Pow and rounding, so TwoToThePower(-1) is 0.5, which
        /// rounds to 0.
        /// </summary>
        public static long TwoToThePower(long argument) => LongOperation.Exponentiate(2L, argument);
        public static long EightToThePower(long argument) => LongOperation.Exponentiate(8L, argument);
        public static long TenToThePower(long argument) => LongOperation.Exponentiate(10L, argument);
        public static long SixteenToThePower(long argument) => LongOperation.Exponentiate(16L, argument);

        /// <summary>
        /// LogX throws for arguments of 0 or below and rounds, so Logarithm2(5) is log2 5 ≈ 2.32,
        /// giving 2.
        /// </summary>
        public static long Logarithm2(long argument) => LongOperation.LogX(argument, 2L);
        public static long Logarithm8(long argument) => LongOperation.LogX(argument, 8L);
        public static long Logarithm10(long argument) => LongOperation.LogX(argument, 10L);
        public static long Logarithm16(long argument) => LongOperation.LogX(argument, 16L);
    }
}
