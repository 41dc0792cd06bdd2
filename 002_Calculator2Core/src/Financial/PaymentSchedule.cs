/*
 * Payment frequencies, from Annual, the zero value, down to Daily.
 */
namespace Calculator2.Core.Financial
{
	public enum PaymentSchedule
	{
		Annual,

		Semiannual,

		Quarterly,

		Monthly,

		Weekly,

		Daily
	}
}
