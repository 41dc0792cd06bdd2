/*
 * Applies a percentage rate to an amount, returning the new amount and the difference through the
 * out parameter.
 */
using Calculator2.Core.Decimal;

namespace Calculator2.Core.Financial {
public static class RateFunction {
	/// <summary>
	/// Example: 100 at rate 20 gives 120 with tax 20; BeforeTax reverses it, turning 120 back into
	/// 100.
	/// </summary>
	public static decimal AddTax(this decimal argument, decimal rate, out decimal taxAmount) {
		var result = argument * (rate + 100) / 100;
		taxAmount = result - argument;
		return result;
		}

	public static decimal BeforeTax(this decimal argument, decimal rate, out decimal taxAmount) {
		var result = argument * 100 / (rate + 100);
		taxAmount = argument - result;
		return result;
		}

	public static decimal Discount(this decimal argument, decimal rate, out decimal discount) {
		var result = argument * (100 - rate) / 100;
		discount = argument - result;
		return result;
		}
}

}
