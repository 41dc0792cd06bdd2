/*
 * Delegate returning a decimal result for a value and outputting the rate amount separately.
 */
namespace Calculator2.Core.Financial
{
	public delegate decimal ApplyRate(decimal value, out decimal rateAmount);
}
