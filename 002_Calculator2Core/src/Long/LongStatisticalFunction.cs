/*
 * Statistics over sequences of longs that return null for empty input, and SampleVariance and
 * SampleStandardDeviation also return null for a single value. Most methods materialise the input
 * into an array once before reading it. Results are rounded to long by Convert.ToInt64. The spread
 * measures are built on ArithmeticMean and Variance, so their rounding compounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calculator2.Core.Int;

namespace Calculator2.Core.Long
{
    public static class LongStatisticalFunction
    {
        public static long? SumOfSquares(this IEnumerable<long> values)
        {
            var array = values.ToArray();
            if (array.Length == 0)
            {
                return null;
            }

            // unchecked makes large squares wrap rather than throw, even in a checked build.
            return array.Aggregate(0L, (sum, x) => unchecked(sum + x * x));
        }

        public static long? ArithmeticMean(this IEnumerable<long> values)
        {
            var array = values.ToArray();
            if (array.Length == 0)
            {
                return null;
            }

            // The average is a double rounded half to even: {1, 2} gives 1.5 → 2 and {2, 3} gives
            // 2.5 → 2.
            return Convert.ToInt64(array.Average());
        }

        public static long? Median(this IEnumerable<long> values)
        {
            var array = values.ToArray();
            if (array.Length == 0)
            {
                return null;
            }

            var orderedArray = array.OrderBy(x => x).ToArray();
            var length = orderedArray.Length;
            var half = length / 2;
            // An odd length takes the middle element; an even length averages the two central
            // values, e.g. {1, 2, 3, 4} gives mean(2, 3) = 2.5 → 2.
            if (length.IsOdd())
            {
                return orderedArray[half];
            }

            return ArithmeticMean(new[] {orderedArray[half - 1], orderedArray[half]});
        }

        public static long? Mode(this IEnumerable<long> values)
        {
            var array = values.ToArray();
            if (array.Length == 0)
            {
                return null;
            }

            // Sorting first makes ties go to the smallest value: {3, 3, 1, 1} gives 1, because
            // GroupBy keeps first-seen order and OrderByDescending is stable.
            return array.OrderBy(x => x)
                .GroupBy(x => x)
                .OrderByDescending(g => g.Count())
                .Select(g => g.Key)
                .First();
        }

        public static long? RootMeanSquare(this IEnumerable<long> values)
        {
            var array = values.ToArray();
            var sum = array.SumOfSquares();
            if (sum == null)
            {
                return null;
            }

            // For example, {3, 4} gives (9 + 16) / 2 = 12.5 and √12.5 ≈ 3.54, which rounds to 4.
            return Convert.ToInt64(Math.Sqrt((double) sum.Value / array.Length));
        }

        public static long? Variance(this IEnumerable<long> values)
        {
            var array = values.ToArray();
            var mean = array.ArithmeticMean();
            if (mean == null)
            {
                return null;
            }

            // Deviations are taken from the already rounded mean with divisor n: {1, 2, 3, 4} has
            // mean 2, squared deviations 1, 0, 1 and 4 sum to 6, and 6 / 4 = 1.5 → 2.
            return Convert.ToInt64(array.Sum(x => Math.Pow(x - mean.Value, 2)) / array.Length);
        }

        public static long? StandardDeviation(this IEnumerable<long> values)
        {
            var variance = values.Variance();
            if (variance == null)
            {
                return null;
            }

            // The square root is taken of the already rounded variance and then rounded again.
            return Convert.ToInt64(Math.Sqrt(variance.Value));
        }

        public static long? SampleVariance(this IEnumerable<long> values)
        {
            var array = values.ToArray();
            // At least two values are needed because the divisor is n - 1.
            if (array.Length <= 1)
            {
                return null;
            }

            var mean = array.ArithmeticMean();
            if (mean == null)
            {
                return null;
            }

            return Convert.ToInt64(array.Sum(x => Math.Pow(x - mean.Value, 2)) / (array.Length - 1));
        }

        public static long? SampleStandardDeviation(this IEnumerable<long> values)
        {
            var sampleVariance = values.SampleVariance();
            if (sampleVariance == null)
            {
                return null;
            }

            return Convert.ToInt64(Math.Sqrt(sampleVariance.Value));
        }
    }
}
