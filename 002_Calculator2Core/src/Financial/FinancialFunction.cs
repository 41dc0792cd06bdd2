/*
 * Provides single-argument financial functions bound to a rate or payment schedule: perpetuity
 * value and payment, conversions between periods and years, and conversions between nominal and
 * annual equivalent percentage rates.
 */
using System;
using Calculator2.Core.Decimal;

namespace Calculator2.Core.Financial {
public static class FinancialFunction {
	public static Func<decimal, decimal> PresentValueOfPerpetuity(InterestRate rate) {
		return perpetuityPayment => perpetuityPayment / rate.RatePerPeriod;
	}

	public static Func<decimal, decimal> PerpetuityPayment(InterestRate rate) {
		return presentValue => presentValue * rate.RatePerPeriod;
	}

	public static Func<decimal, decimal> PeriodsToYears(PaymentSchedule paymentSchedule) {
		return periods => periods / paymentSchedule.PaymentsPerYear();
	}

	public static Func<decimal, decimal> YearsToPeriods(PaymentSchedule paymentSchedule) {
		return years => years * paymentSchedule.PaymentsPerYear();
	}

	/// <summary>
	/// Compounds the per-period rate over a year with double Math.Pow: nominal 12 monthly gives
	/// 1.01^12 − 1 ≈ 0.1268, returned as about 12.68.
	/// </summary>
	public static Func<decimal, decimal> ToAnnualEquivalentRate(PaymentSchedule schedule) => nominalPercentageRate => {
		var nominalRate = nominalPercentageRate / 100;
		var paymentsPerYear = schedule.PaymentsPerYear();
		var annualEquivalentRate = ((decimal)Math.Pow((double)(decimal.One + (nominalRate / paymentsPerYear)), (double)paymentsPerYear) - decimal.One) * 100;
		return annualEquivalentRate;
		};

	/// <summary>
	/// Inverse of ToAnnualEquivalentRate: takes the yearly root of 1 + AER and scales the
	/// per-period rate back up by payments per year.
	/// </summary>
	public static Func<decimal, decimal> ToNominalRate(PaymentSchedule schedule) => annualEquivalentPercentageRate => {
		var annualEquivalentRate = annualEquivalentPercentageRate / 100;
		var paymentsPerYear = schedule.PaymentsPerYear();
		var nominalRate = paymentsPerYear * ((decimal)Math.Pow((double)(decimal.One + annualEquivalentRate), (double)(decimal.One / paymentsPerYear)) - decimal.One) * 100;
		return nominalRate;
		};
}

}
