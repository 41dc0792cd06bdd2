/*
 * Checks single-argument double functions against known values to ten places, and multi-argument
 * operations keyed through Keys.Press. Financial functions are checked under an interest rate,
 * payment schedule and payment timing. Cash-flow net present value and internal rate of return are
 * checked too, along with the statistics extensions over a small sample.
 */
using System;
using System.Globalization;
using Calculator2.Core;
using Calculator2.Core.Decimal;
using Calculator2.Core.Double;
using Calculator2.Core.Financial;
using Xunit;

namespace Calculator2.Tests.Core
{
    public class FunctionTests
    {
        /// <summary>
        /// Asech 0.5 equals acosh 2; FractionalPart keeps the sign, so -2.5 gives -0.5.
        /// </summary>
        [Theory]
        [InlineData(FunctionId.Factorial, 5, 120)]
        [InlineData(FunctionId.CubeRoot, -27, -3)]
        [InlineData(FunctionId.Logarithm16, 256, 2)]
        [InlineData(FunctionId.Atanh, 0.5, 0.549306144334)]
        [InlineData(FunctionId.Asech, 0.5, 1.316957896925)]
        [InlineData(FunctionId.FractionalPart, -2.5, -0.5)]
        [InlineData(FunctionId.TenToThePower, -2, 0.01)]
        public void DoubleFunctions(FunctionId function, double argument, double expected) =>
            Assert.Equal(expected, DoubleConfiguration.GetFunction(function)(argument), 10);

        /// <summary>
        /// A semicolon separates arguments: the cube root of -8 is -2, LogX takes 8 to base 2, and
        /// 10% of 50 added to 50 gives 55.
        /// </summary>
        [Theory]
        [InlineData("NthRoot 8 Negate ; 3 =", -2)]
        [InlineData("LogX 8 ; 2 =", 3)]
        [InlineData("Combination 5 ; 2 =", 10)]
        [InlineData("7 Modulo 3 =", 1)]
        [InlineData("50 + 10 % =", 55)]
        public void DoubleOperations(string keys, double expected) =>
            Assert.Equal(expected, Keys.Press(DoubleConfiguration.Dependencies(true, default), keys).Value, 10);

        /// <summary>
        /// At 12% a year paid monthly the rate is 1% a period: 1000 × (1.01^12 − 1) = 126.83, the
        /// payment is 1000 × 0.01 / (1 − 1.01^−12) = 88.85, and doubling takes ln 2 / ln 1.01 =
        /// 69.66 periods. Annually, 1000 × 1.12^0.5 = 1,058.30, and 100 paid in advance for two
        /// years gives 100 × 2.12 × 1.12 = 237.44.
        /// </summary>
        [Theory]
        [InlineData(PaymentSchedule.Monthly, PaymentType.Arrears, "CompoundInterest 1000 ; 12 =", "126.83")]
        [InlineData(PaymentSchedule.Monthly, PaymentType.Arrears, "LoanPayment 1000 ; 12 =", "88.85")]
        [InlineData(PaymentSchedule.Monthly, PaymentType.Arrears, "InvestmentTerm 1000 ; 2000 =", "69.66")]
        [InlineData(PaymentSchedule.Annual, PaymentType.Arrears, "FutureValueOfInvestment 1000 ; 0.5 =", "1,058.30")]
        [InlineData(PaymentSchedule.Annual, PaymentType.Advance, "FutureValueOfAnnuity 100 ; 2 =", "237.44")]
        public void FinancialOperations(PaymentSchedule schedule, PaymentType paymentType, string keys, string expected)
        {
            var options = new NumberFormatOptions(true, NumberFormat.FixedPoint, 2);
            var d = FinancialConfiguration.Dependencies(true, options, new InterestRate(12, schedule), paymentType);
            Assert.Equal(expected, DecimalFormatter.Format(options)(Keys.Press(d, keys).Value));
        }

        [Fact]
        public void FinancialErrorAndCashFlows()
        {
            var d = FinancialConfiguration.Dependencies(true, default, new InterestRate(10), PaymentType.Arrears);
            Assert.Throws<ArgumentOutOfRangeException>(() => Keys.Press(d, "AnnuityTerm 100 ; 5 Negate ="));
            // At 10%, −1000 now plus 1100 discounted one period is 0, so the internal rate of
            // return is 10.
            var cashFlows = new[] {-1000m, 1100m};
            Assert.Equal(0m, FinancialCashFlowFunction.NetPresentValue(new InterestRate(10))(cashFlows));
            Assert.Equal(10m, Math.Round(FinancialCashFlowFunction.InternalRateOfReturn(PaymentSchedule.Annual)(cashFlows).Value, 3));
        }

        [Fact]
        public void Statistics()
        {
            var values = new[] {1.0, 2, 2, 4};
            // For 1, 2, 2, 4 the squared deviations from 2.25 sum to 4.75, giving population
            // variance 4.75 / 4 = 1.1875 and sample variance 4.75 / 3.
            var expected = new double?[] {25, 2.25, 16, 2, 2, 2.25, 2, 4 / 2.25, 2.5, 1.1875, Math.Sqrt(1.1875), 4.75 / 3, Math.Sqrt(4.75 / 3)};
            var actual = new[]
            {
                values.SumOfSquares(), values.SumOfReciprocals(), values.Product(), values.Mode(), values.Median(),
                values.ArithmeticMean(), values.GeometricMean(), values.HarmonicMean(), values.RootMeanSquare(),
                values.Variance(), values.StandardDeviation(), values.SampleVariance(), values.SampleStandardDeviation()
            };
            for (var i = 0; i < expected.Length; i++) Assert.Equal(expected[i].Value, actual[i].Value, 10);
            // Empty input has no mean and one value has no sample variance, both giving null,
            // while a zero makes the harmonic mean throw.
            Assert.Null(new double[0].ArithmeticMean());
            Assert.Null(new[] {1.0}.SampleVariance());
            Assert.Throws<DivideByZeroException>(() => new[] {0.0, 1}.HarmonicMean());
        }
    }
}
