/*
 * Computes summary statistics over a sequence of doubles. Each public method copies the sequence
 * into an array once, through Aggregate, which passes only a non-empty array on to that
 * statistic's own lambda. The statistics build on one another: Variance and SampleVariance share
 * SumOfSquaredDeviations, which calls ArithmeticMean, and the two standard deviations take the
 * square root of those results. Sums that go through DoubleOperation.Checked raise
 * OverflowException instead of returning infinity.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calculator2.Core.Double {

/// <summary>
/// Statistics over the memory values; each returns null for an empty sequence and nothing is
/// rounded.
/// </summary>
public static class DoubleStatisticalFunction {
	public static double? SumOfSquares(this IEnumerable<double> values) => Aggregate(values, array => DoubleOperation.Checked(array.Sum(x => x * x)));

	public static double? SumOfReciprocals(this IEnumerable<double> values) => Aggregate(values, array => array.Sum(DoubleFunction.Reciprocal));

	/// <summary>
	/// DoubleOperation.Multiply checks every partial product, so an overflow part-way through
	/// throws rather than carrying infinity to the end.
	/// </summary>
	public static double? Product(this IEnumerable<double> values) => Aggregate(values, array => array.Aggregate(1.0, DoubleOperation.Multiply));

	/// <summary>
	/// The values are sorted first, GroupBy keeps the order in which groups first appear, and
	/// OrderByDescending is stable, so a tie goes to the smallest value: {3, 1, 3, 1, 2} gives 1.
	/// </summary>
	public static double? Mode(this IEnumerable<double> values) => Aggregate(values, array => array.OrderBy(x => x)
		.GroupBy(x => x)
		.OrderByDescending(g => g.Count())
		.First().Key);

	/// <summary>
	/// For an even count the median is the mean of the two middle values.
	/// </summary>
	public static double? Median(this IEnumerable<double> values) => Aggregate(values, array => {
		var ordered = array.OrderBy(x => x).ToArray();
		// A count of 5 gives half 2 and the middle element ordered[2]; a count of 4 gives half 2
		// and the mean of ordered[1] and ordered[2].
		var half = ordered.Length / 2;
		return ordered.Length % 2 == 1 ? ordered[half] : (ordered[half - 1] + ordered[half]) / 2;
		});

	public static double? ArithmeticMean(this IEnumerable<double> values) => Aggregate(values, array => DoubleOperation.Checked(array.Sum()) / array.Length);

	/// <summary>
	/// Defined for non-negative values only.
	/// </summary>
	public static double? GeometricMean(this IEnumerable<double> values) => Aggregate(values, array => {
		if (array.Any(x => x < 0)) {
			throw new ArgumentOutOfRangeException();
			}

		// A zero gives Math.Log(0), which is negative infinity, so the average is negative
		// infinity and Math.Exp returns 0.
		return Math.Exp(array.Average(x => Math.Log(x)));
		});

	/// <summary>
	/// A reciprocal sum of exactly zero makes DoubleOperation.Divide throw DivideByZeroException.
	/// </summary>
	public static double? HarmonicMean(this IEnumerable<double> values) => Aggregate(values, array => DoubleOperation.Divide(array.Length, array.SumOfReciprocals().Value));

	public static double? RootMeanSquare(this IEnumerable<double> values) => Aggregate(values, array => Math.Sqrt(array.SumOfSquares().Value / array.Length));

	public static double? Variance(this IEnumerable<double> values) => Aggregate(values, array => SumOfSquaredDeviations(array) / array.Length);

	public static double? StandardDeviation(this IEnumerable<double> values) => Sqrt(values.Variance());

	public static double? SampleVariance(this IEnumerable<double> values) {
		var array = values.ToArray();
		// The n - 1 divisor needs at least two values, so one value gives null as well; {2, 4} has
		// deviations summing to 2, which gives 2 here and 1 from Variance.
		return array.Length <= 1 ? (double?)null : SumOfSquaredDeviations(array) / (array.Length - 1);
	}

	public static double? SampleStandardDeviation(this IEnumerable<double> values) => Sqrt(values.SampleVariance());

	static double? Aggregate(IEnumerable<double> values, Func<double[], double> aggregate) {
		var array = values.ToArray();
		return array.Length == 0 ? (double?)null : aggregate(array);
	}

	static double SumOfSquaredDeviations(double[] array) {
		// A second pass over the array: the mean is computed first, then each value's deviation
		// from it.
		var mean = array.ArithmeticMean().Value;
		return DoubleOperation.Checked(array.Sum(x => (x - mean) * (x - mean)));
	}

	static double? Sqrt(double? variance) => variance.HasValue ? Math.Sqrt(variance.Value) : (double?)null;
}

}
