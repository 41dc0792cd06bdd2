/*
 * Gives each memory function id the short symbol shown for it, taken from a fixed table of
 * seventeen entries, such as σ for standard deviation or NPV for net present value.
 */
using System.Collections.Generic;

namespace Calculator2.Domain.Memory
{
    public static class MemoryFunctionIdExtensions
    {
        /// <summary>
        /// An id not listed here makes Symbol throw KeyNotFoundException.
        /// </summary>
        private static readonly IDictionary<MemoryFunctionId, string> Symbols = new Dictionary<MemoryFunctionId, string>
        {
            [MemoryFunctionId.Count] = "N",
            [MemoryFunctionId.Sum] = "∑x",
            [MemoryFunctionId.SumOfSquares] = "∑x²",
            [MemoryFunctionId.SumOfReciprocals] = "∑x⁻¹",
            [MemoryFunctionId.Product] = "∏x",
            [MemoryFunctionId.Mode] = "Mode",
            [MemoryFunctionId.Median] = "Median",
            [MemoryFunctionId.ArithmeticMean] = "μ",
            [MemoryFunctionId.GeometricMean] = "GM",
            [MemoryFunctionId.HarmonicMean] = "HM",
            [MemoryFunctionId.RootMeanSquare] = "RMS",
            [MemoryFunctionId.StandardDeviation] = "σ",
            [MemoryFunctionId.Variance] = "σ²",
            [MemoryFunctionId.SampleStandardDeviation] = "s",
            [MemoryFunctionId.SampleVariance] = "s²",
            [MemoryFunctionId.NetPresentValue] = "NPV",
            [MemoryFunctionId.InternalRateOfReturn] = "IRR"
        };

        public static string Symbol(this MemoryFunctionId functionId)
        {
            // None of the entries holds a format placeholder, so formatting returns each symbol
            // unchanged; for example, Variance yields σ².
            return string.Format(Symbols[functionId], string.Empty);
        }
    }
}
