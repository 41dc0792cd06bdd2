/*
 * Implements time-value-of-money arithmetic, each function a factory that binds an InterestRate,
 * and for annuities a PaymentType, into a two-operand decimal function. Interest, investment value
 * and term calculations build on FutureValueToPresentValueRatio, (1 + i)^n with i the rate per
 * period. Annuity and loan functions share DimensionlessFutureValueOfAnnuity, and loan values are
 * that annuity value discounted back n periods. Term solvers invert these formulas with base-10
 * logarithms in double, then cast back to decimal.
 */
using System;
using Calculator2.Core.Decimal;

namespace Calculator2.Core.Financial {
static class FinancialOperation {
	/// <summary>
	/// A negative term discounts instead: term −2 at i 0.05 gives 1/1.1 − 1 ≈ −0.0909 times the
	/// present value.
	/// </summary>
	public static Func<decimal, decimal, decimal> SimpleInterest(InterestRate rate) {
		return (presentValue, term) => term < 0
			? presentValue * (1 / (1 - term * rate.RatePerPeriod) - 1)
			: presentValue * term * rate.RatePerPeriod;
	}

	public static Func<decimal, decimal, decimal> CompoundInterest(InterestRate rate) {
		return (presentValue, term) => FutureValueOfInvestment(rate)(presentValue, term) - presentValue;
	}

	public static Func<decimal, decimal, decimal> FutureValueOfInvestment(InterestRate rate) {
		return (presentValue, term) => presentValue * FutureValueToPresentValueRatio(rate.RatePerPeriod)(term);
	}

	public static Func<decimal, decimal, decimal> PresentValueOfInvestment(InterestRate rate) {
		return (futureValue, term) => futureValue / FutureValueToPresentValueRatio(rate.RatePerPeriod)(term);
	}

	/// <summary>
	/// Solves PV·(1 + i)^n = FV for n as log(FV/PV) / log(1 + i); non-positive values are rejected
	/// since the logarithm needs a positive ratio. Example: PV 100, FV 121, i 0.1 gives 2.
	/// </summary>
	public static Func<decimal, decimal, decimal> InvestmentTerm(InterestRate rate) {
		return (presentValue, futureValue) => {
			if (presentValue <= 0 || futureValue <= 0) {
				throw new ArgumentOutOfRangeException();
				}

			return (decimal)(Math.Log10((double)(futureValue / presentValue)) / Math.Log10((double)(decimal.One + rate.RatePerPeriod)));
		};
	}

	public static Func<decimal, decimal, decimal> FutureValueOfAnnuity(InterestRate rate, PaymentType paymentType) {
		return (annuityPayment, term) => annuityPayment * DimensionlessFutureValueOfAnnuity(rate, paymentType)(term);
	}

	/// <summary>
	/// Term 0 is rejected because the annuity factor would be zero; negative terms are rejected
	/// inside the factor.
	/// </summary>
	public static Func<decimal, decimal, decimal> AnnuityPayment(InterestRate rate, PaymentType paymentType) {
		return (futureValue, term) => {
			if (term == 0) {
				throw new ArgumentOutOfRangeException();
				}

			return futureValue / DimensionlessFutureValueOfAnnuity(rate, paymentType)(term);
		};
	}

	/// <summary>
	/// Inverts the annuity factor: n = log(1 + FV·d / P) / log(1 + i), with d the discount rate for
	/// the payment type; zero payment and value and payment of opposite sign are rejected.
	/// </summary>
	public static Func<decimal, decimal, decimal> AnnuityTerm(InterestRate rate, PaymentType paymentType) {
		return (futureValue, annuityPayment) => {
			if (annuityPayment == 0 || (futureValue < 0 && annuityPayment > 0) || (annuityPayment < 0 && futureValue > 0)) {
				throw new ArgumentOutOfRangeException();
				}

			return (decimal)(Math.Log10((double)(decimal.One + futureValue * rate.EffectiveRateOfDiscountPerPeriod(paymentType) / annuityPayment)) / Math.Log10((double)(decimal.One + rate.RatePerPeriod)));
		};
	}

	/// <summary>
	/// A loan's amount is the annuity's future value discounted back over the same term.
	/// </summary>
	public static Func<decimal, decimal, decimal> LoanAmount(InterestRate rate, PaymentType paymentType) {
		return (loanPayment, term) => PresentValueOfInvestment(rate)(FutureValueOfAnnuity(rate, paymentType)(loanPayment, term), term);
	}

	public static Func<decimal, decimal, decimal> LoanPayment(InterestRate rate, PaymentType paymentType) {
		return (loanAmount, term) => {
			if (term == 0) {
				throw new ArgumentOutOfRangeException();
				}

			return loanAmount / DimensionlessPresentValueOfAnnuity(rate, paymentType)(term);
		};
	}

	/// <summary>
	/// Inverse of LoanPayment: n = −log(1 − L·d / P) / log(1 + i), with the same zero and sign
	/// checks as AnnuityTerm.
	/// </summary>
	public static Func<decimal, decimal, decimal> LoanTerm(InterestRate rate, PaymentType paymentType) {
		return (loanAmount, loanPayment) => {
			if (loanPayment == 0 || (loanAmount < 0 && loanPayment > 0) || (loanPayment < 0 && loanAmount > 0)) {
				throw new ArgumentOutOfRangeException();
				}

			return (decimal)(-Math.Log10((double)(decimal.One - loanAmount * rate.EffectiveRateOfDiscountPerPeriod(paymentType) / loanPayment)) / Math.Log10((double)(decimal.One + rate.RatePerPeriod)));
		};
	}

	public static Func<decimal, decimal> FutureValueToPresentValueRatio(decimal ratePerPeriod) {
		return term => DecimalOperation.Exponentiate(decimal.One + ratePerPeriod, term);
	}

	/// <summary>
	/// Annuity factor ((1 + i)^n − 1) / d: in arrears d is i, in advance d is i/(1 + i),
	/// multiplying the factor by (1 + i). Example: i 0.1, n 2 in arrears gives 0.21/0.1 = 2.1; a
	/// zero rate makes d zero and the decimal division throws DivideByZeroException.
	/// </summary>
	static Func<decimal, decimal> DimensionlessFutureValueOfAnnuity(InterestRate rate, PaymentType paymentType) {
		return term => {
			if (term < 0) {
				throw new ArgumentOutOfRangeException();
				}

			return (DecimalOperation.Exponentiate(decimal.One + rate.RatePerPeriod, term) - decimal.One) / rate.EffectiveRateOfDiscountPerPeriod(paymentType);
		};
	}

	static Func<decimal, decimal> DimensionlessPresentValueOfAnnuity(InterestRate rate, PaymentType paymentType) {
		return term => PresentValueOfInvestment(rate)(DimensionlessFutureValueOfAnnuity(rate, paymentType)(term), term);
	}
}

}
