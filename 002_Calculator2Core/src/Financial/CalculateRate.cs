/*
 * Delegate applying the given rate to a value and outputting the rate amount separately.
 */
namespace Calculator2.Core.Financial
{
	public delegate decimal CalculateRate(decimal value, decimal rate, out decimal rateAmount);
}
