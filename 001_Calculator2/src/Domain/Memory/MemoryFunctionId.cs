/*
 * Identifies seventeen functions over memory values, from Count and Sum through means and
 * deviations to NetPresentValue and InternalRateOfReturn; GetMemoryFunction takes these ids.
 */
namespace Calculator2.Domain.Memory
{
    public enum MemoryFunctionId
    {
        Count,
        Sum,
        SumOfSquares,
        SumOfReciprocals,
        Product,
        Mode,
        Median,
        ArithmeticMean,
        GeometricMean,
        HarmonicMean,
        RootMeanSquare,
        StandardDeviation,
        Variance,
        SampleStandardDeviation,
        SampleVariance,
        NetPresentValue,
        InternalRateOfReturn,
    }
}
