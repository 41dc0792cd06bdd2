/*
 * Evaluates cash-flow series: net present value at a fixed rate, and internal rate of return found
 * by the secant method. The value at index i is divided by (1 + rate)^i, and an empty series gives
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calculator2.Core.Financial {

public static class FinancialCashFlowFunction {
	public static Func<IEnumerable<decimal>, decimal?> NetPresentValue(InterestRate rate) {
		return values => {
			var localValues = values.ToArray();
			return localValues.Length == 0
				? null
				: (decimal?)localValues.Select((value, index) => FinancialOperation.PresentValueOfInvestment(rate)(value, index)).Sum();
		};
	}

	static readonly decimal Tolerance = 0.00001M;
		
	public static Func<IEnumerable<decimal>, decimal?> InternalRateOfReturn(PaymentSchedule paymentSchedule) {
		return values => {
			var localValues = values.ToArray();
			if (localValues.Length == 0) {
				return null;
				}
			
			var rateA = 0.00001M;
			var fA = NetPresentValueAtRate(localValues, rateA);

			var rateB = 1M;
			var fB = NetPresentValueAtRate(localValues, rateB);

			var irr = 0M;

			// Secant steps move toward the rate where NPV is zero until successive NPVs differ by
			// no more than Tolerance; a final NPV still away from zero raises OverflowException.
			while (Math.Abs(fB - fA) > Tolerance) {
				irr = rateB - (rateB - rateA) * fB / (fB - fA);
				rateA = rateB;
				fA = fB;
				rateB = irr;
				fB = NetPresentValueAtRate(localValues, rateB);
				}

			if (Math.Abs(fB) > Tolerance) {
				throw new OverflowException();
				}

			// Per-period rate becomes an annual percentage: 0.01 monthly gives 12.
			return irr * 100 * paymentSchedule.PaymentsPerYear();
		};
	}

	internal static decimal NetPresentValueAtRate(IEnumerable<decimal> localValues, decimal rate) {
		return localValues.Select((value, index) => value / FinancialOperation.FutureValueToPresentValueRatio(rate)(index)).Sum();
	}
}

}
