/*
 * Maps memory function ids to statistics over parsed double values and hands out a lookup from id
 * to function. Results are nullable so a function can report that there is no result.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Calculator2.Core.Double;
using JetBrains.Annotations;

namespace Calculator2.Domain.Memory
{
    [SuppressMessage("ReSharper", "ParameterHidesMember")]
    internal static class ScientificMemoryConfiguration
    {
        /// <summary>
        /// Count always returns a number, 0 when there are no values. Sum returns null for no
        /// values rather than 0. The remaining thirteen entries delegate to
        /// DoubleStatisticalFunction.
        /// </summary>
        [NotNull]
        private static readonly IReadOnlyDictionary<MemoryFunctionId,
            System.Func<IEnumerable<double>, double?>> FunctionsByFunctionId =
            new System.Collections.Generic.Dictionary<MemoryFunctionId,
                System.Func<IEnumerable<double>, double?>>
            {
                {MemoryFunctionId.Count, x => (double) x.Count()},
                {
                    MemoryFunctionId.Sum, x =>
                    {
                        // The input is materialized once, so Any and Sum do not each run the lazy
                        // parsing pipeline from MemoryItemsExtensions.
                        var values = x.ToArray();
                        return values.Any() ? values.Sum() : (double?) null;
                    }
                },
                {MemoryFunctionId.SumOfSquares, DoubleStatisticalFunction.SumOfSquares},
                {MemoryFunctionId.SumOfReciprocals, DoubleStatisticalFunction.SumOfReciprocals},
                {MemoryFunctionId.Product, DoubleStatisticalFunction.Product},
                {MemoryFunctionId.Mode, DoubleStatisticalFunction.Mode},
                {MemoryFunctionId.Median, DoubleStatisticalFunction.Median},
                {MemoryFunctionId.ArithmeticMean, DoubleStatisticalFunction.ArithmeticMean},
                {MemoryFunctionId.GeometricMean, DoubleStatisticalFunction.GeometricMean},
                {MemoryFunctionId.HarmonicMean, DoubleStatisticalFunction.HarmonicMean},
                {MemoryFunctionId.RootMeanSquare, DoubleStatisticalFunction.RootMeanSquare},
                {MemoryFunctionId.StandardDeviation, DoubleStatisticalFunction.StandardDeviation},
                {MemoryFunctionId.Variance, DoubleStatisticalFunction.Variance},
                {MemoryFunctionId.SampleStandardDeviation, DoubleStatisticalFunction.SampleStandardDeviation},
                {MemoryFunctionId.SampleVariance, DoubleStatisticalFunction.SampleVariance}
            };

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for an id without an entry, so any
        /// MemoryFunctionId used with scientific memory must appear in the table above.
        /// </summary>
        [NotNull]
        public static System.Func<MemoryFunctionId, System.Func<IEnumerable<double>, double?>>
            GetMemoryFunction() => functionId => FunctionsByFunctionId[functionId];
    }
}
