/*
 * Binary operations for the long calculator. Arithmetic uses native long operators, powers and
 * logarithms rely on double math rounded by Convert.ToInt64, permutations and combinations are
 * ratios of factorials, and bitwise and shift operations go through a 64-bit BitArray or
 * 64-character binary text.
 */
using System;

namespace Calculator2.Core.Long
{
    public static class LongOperation
    {
        private const int WordLength = 64;

        public static long Add(long operand1, long operand2) => operand1 + operand2;

        public static long Subtract(long operand1, long operand2) => operand1 - operand2;

        public static long Multiply(long operand1, long operand2) => operand1 * operand2;

        /// <summary>
        /// Integer division truncates toward zero, so -7 / 2 is -3; a zero divisor throws
        /// DivideByZeroException.
        /// </summary>
        public static long Divide(long operand1, long operand2) => operand1 / operand2;

        /// <summary>
        /// Convert.ToInt64 rounds half to even and throws OverflowException for results outside the
        /// long range, such as 2 to the power 63.
        /// </summary>
        public static long Exponentiate(long operand1, long operand2) => Convert.ToInt64(Math.Pow(operand1, operand2));

        /// <summary>
        /// Multiplying before dividing keeps more precision: 50 percent of 7 is 350 / 100 = 3.
        /// </summary>
        public static long Percentage(long argument, long percentage) => argument * percentage / 100;

        /// <summary>
        /// The sign of the result follows the dividend: -7 % 3 is -1.
        /// </summary>
        public static long Modulo(long operand1, long operand2) => operand1 % operand2;

        public static long Permutation(long operand1, long operand2)
        {
            if (operand2 < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            // P(5, 2) is 120 / 6 = 20; an operand2 larger than operand1 gives Factorial a negative
            // argument, which it rejects.
            return LongFunction.Factorial(operand1) / LongFunction.Factorial(operand1 - operand2);
        }

        public static long Combination(long operand1, long operand2) =>
            Permutation(operand1, operand2) / LongFunction.Factorial(operand2);

        public static long LogX(long operand1, long operand2)
        {
            if (operand1 <= 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            // Math.Log(a, b) is computed in double and rounded, so LogX(1000, 10) gives 2.9999…,
            // which rounds to 3.
            return Convert.ToInt64(Math.Log(operand1, operand2));
        }

        public static long And(long operand1, long operand2)
        {
            var bitArray1 = operand1.ToBitArray();
            var bitArray2 = operand2.ToBitArray();

            // BitArray.And changes bitArray1 in place and returns it; Or and Xor below work the
            // same way.
            var andResult = bitArray1.And(bitArray2);
            return andResult.ToLong();
        }

        public static long Or(long operand1, long operand2)
        {
            var bitArray1 = operand1.ToBitArray();
            var bitArray2 = operand2.ToBitArray();

            var orResult = bitArray1.Or(bitArray2);
            return orResult.ToLong();
        }

        public static long Xor(long operand1, long operand2)
        {
            var bitArray1 = operand1.ToBitArray();
            var bitArray2 = operand2.ToBitArray();

            var xorResult = bitArray1.Xor(bitArray2);
            return xorResult.ToLong();
        }

        /// <summary>
        /// A negative shift count reverses direction, so shifting left by -2 shifts right by 2.
        /// </summary>
        public static long ShiftLeft(long operand1, long operand2)
        {
            var shift = Shift(operand2);
            if (shift < 0)
            {
                return PositiveShiftRight(operand1, -shift);
            }

            return PositiveShiftLeft(operand1, shift);
        }

        public static long ShiftRight(long operand1, long operand2)
        {
            var shift = Shift(operand2);
            // A zero count goes through PositiveShiftLeft with 0 and returns operand1 unchanged.
            if (shift <= 0)
            {
                return PositiveShiftLeft(operand1, -shift);
            }

            return PositiveShiftRight(operand1, shift);
        }

        /// <summary>
        /// Drops shift leading characters and pads zeros on the right: 1 shifted by 3 gives 8, and
        /// a shift of 64 gives 0.
        /// </summary>
        private static long PositiveShiftLeft(long operand1, int shift) =>
            Convert.ToInt64(
                Convert.ToString(operand1, 2)
                    .PadLeft(WordLength, '0')
                    .Remove(0, shift)
                    .PadRight(WordLength, '0'), 2);

        /// <summary>
        /// Keeps the first 64 - shift characters and pads zeros on the left, so the sign is not
        /// extended: -8 shifted by 1 becomes 2^63 - 4.
        /// </summary>
        private static long PositiveShiftRight(long operand1, int shift) =>
            Convert.ToInt64(
                Convert.ToString(operand1, 2)
                    .PadLeft(WordLength, '0')
                    .Remove(WordLength - shift)
                    .PadLeft(WordLength, '0'), 2);

        private static int Shift(long operand2)
        {
            // Clamping to [-64, 64] keeps the int cast exact and the Remove calls within the
            // 64-character string.
            var shift = operand2 > WordLength ? WordLength : operand2;
            shift = shift < -WordLength ? -WordLength : shift;
            return (int) shift;
        }
    }
}
