/*
 * Maps each payment schedule to its number of payments per year, with fractional counts for weekly
 * and daily.
 */
using System.Collections.Generic;

namespace Calculator2.Core.Financial {

static class PaymentScheduleExtensions {
	static readonly IDictionary<PaymentSchedule, decimal> PaymentsPerYearByPaymentSchedule =
		new Dictionary<PaymentSchedule, decimal> {
			{ PaymentSchedule.Annual, decimal.One },
			{ PaymentSchedule.Semiannual, 2m },
			{ PaymentSchedule.Quarterly, 4m },
			{ PaymentSchedule.Monthly, 12m },
			{ PaymentSchedule.Weekly, 52.177457m },
			{ PaymentSchedule.Daily, 365.242199m }
		};

	/// <summary>
	/// A schedule missing from the table throws KeyNotFoundException.
	/// </summary>
	public static decimal PaymentsPerYear(this PaymentSchedule schedule) => PaymentsPerYearByPaymentSchedule[schedule];
}

}
