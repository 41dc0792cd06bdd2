/*
 * Whether payments fall at period end, Arrears and the default, or at start.
 */
namespace Calculator2.Core.Financial
{
	public enum PaymentType
	{
		Arrears,

		Advance
	}
}
