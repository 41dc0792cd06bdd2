/*
 * Maps memory function ids to statistics over long values through a static table built once.
 * GetMemoryFunction hands out a lookup into that table, and each entry turns a sequence of longs
 * into a nullable long result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calculator2.Core.Long;

namespace Calculator2.Domain.Memory
{
    internal static class LongMemoryConfiguration
    {
        /// <summary>
        /// Ids missing from this table, such as Product, GeometricMean or NetPresentValue, throw
        /// KeyNotFoundException when looked up. Count returns 0 for empty input, while Sum returns
        /// null.
        /// </summary>
        private static readonly IReadOnlyDictionary<MemoryFunctionId, Func<IEnumerable<long>, long?>> FunctionsByFunctionId = new Dictionary<MemoryFunctionId, Func<IEnumerable<long>, long?>>
        {
            [MemoryFunctionId.Count] = x => x.Count(),
            [MemoryFunctionId.Sum] = x =>
            {
                // The input is materialized once so the emptiness check and the sum don't
                // enumerate the source twice. For example, {2, 5} gives 7, and a total beyond the
                // long range makes Sum throw OverflowException.
                var longs = x.ToArray();
                if (!longs.Any()) return null;

                return longs.Sum();
            },
            [MemoryFunctionId.SumOfSquares] = LongStatisticalFunction.SumOfSquares,
            [MemoryFunctionId.Mode] = LongStatisticalFunction.Mode,
            [MemoryFunctionId.Median] = LongStatisticalFunction.Median,
            [MemoryFunctionId.ArithmeticMean] = LongStatisticalFunction.ArithmeticMean,
            [MemoryFunctionId.RootMeanSquare] = LongStatisticalFunction.RootMeanSquare,
            [MemoryFunctionId.StandardDeviation] = LongStatisticalFunction.StandardDeviation,
            [MemoryFunctionId.Variance] = LongStatisticalFunction.Variance,
            [MemoryFunctionId.SampleStandardDeviation] = LongStatisticalFunction.SampleStandardDeviation,
            [MemoryFunctionId.SampleVariance] = LongStatisticalFunction.SampleVariance
        };

        public static Func<MemoryFunctionId, Func<IEnumerable<long>, long?>> GetMemoryFunction()
        {
            return functionId => FunctionsByFunctionId[functionId];
        }
    }
}
