using System;

namespace Calculator2.Core.Decimal
{
    /// <summary>
    /// Binary operations for the basic, financial and currency calculators. Decimal arithmetic
    /// throws DivideByZeroException and OverflowException by itself.
    /// </summary>
    public static class DecimalOperation
    {
        public static decimal Add(decimal operand1, decimal operand2) => operand1 + operand2;

        public static decimal Subtract(decimal operand1, decimal operand2) => operand1 - operand2;

        public static decimal Multiply(decimal operand1, decimal operand2) => operand1 * operand2;

        public static decimal Divide(decimal operand1, decimal operand2) => operand1 / operand2;

        public static decimal Modulo(decimal operand1, decimal operand2) => operand1 % operand2;

        public static decimal Percentage(decimal argument, decimal percentage) => argument * percentage / 100;

        /// <summary>
        /// Whole exponents multiply exactly in decimal; fractional ones (such as 52.177457 weekly
        /// periods) go through double.
        /// </summary>
        public static decimal Exponentiate(decimal operand1, decimal operand2)
        {
            if (operand1 == 0 && operand2 < 0)
            {
                throw new DivideByZeroException();
            }

            if (decimal.Truncate(operand2) == operand2 && Math.Abs(operand2) <= int.MaxValue)
            {
                var result = decimal.One;
                var factor = operand1;
                for (var exponent = (long) Math.Abs(operand2); exponent > 0; exponent >>= 1)
                {
                    if ((exponent & 1) == 1)
                    {
                        result *= factor;
                    }

                    if (exponent > 1)
                    {
                        factor *= factor;
                    }
                }

                return operand2 < 0 ? decimal.One / result : result;
            }

            if (operand1 < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            // A result beyond the decimal range makes the conversion throw OverflowException.
            return (decimal) Math.Pow((double) operand1, (double) operand2);
        }

        /// <summary>
        /// Logarithm of operand1 in base operand2, computed in double.
        /// </summary>
        public static decimal LogX(decimal operand1, decimal operand2)
        {
            if (operand1 <= 0 || operand2 <= 0 || operand2 == 1)
            {
                throw new ArgumentOutOfRangeException();
            }

            return (decimal) (Math.Log10((double) operand1) / Math.Log10((double) operand2));
        }
    }
}
