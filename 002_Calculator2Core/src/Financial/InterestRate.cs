/*
 * Holds a nominal percentage rate with its payment schedule and derives per-period rates for
 * discounting.
 */
namespace Calculator2.Core.Financial {

public sealed class InterestRate {
	readonly decimal _nominalRate;

	public InterestRate(decimal nominalRate, PaymentSchedule paymentSchedule = PaymentSchedule.Annual) {
		_nominalRate = nominalRate;
		PaymentSchedule = paymentSchedule;
	}

	public PaymentSchedule PaymentSchedule { get; }
	/// <summary>
	/// Example: nominal 12 on a monthly schedule gives 12 / 12 / 100 = 0.01.
	/// </summary>
	public decimal RatePerPeriod => _nominalRate / PaymentSchedule.PaymentsPerYear() / 100;

	public decimal EffectiveRateOfDiscountPerPeriod(PaymentType paymentType) {
		return paymentType == PaymentType.Advance
			? RatePerPeriod / (1 + RatePerPeriod)
			: RatePerPeriod;
	}
}

}
