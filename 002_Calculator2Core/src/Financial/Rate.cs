/*
 * Describes a named rate applied through a supplied calculation.
 */
using Calculator2.Core.Decimal;

namespace Calculator2.Core.Financial {
public sealed class Rate {
	public Rate(string name, bool additive, decimal rateFraction, CalculateRate calculateRate) {
		Name = name;
		// Symbol keeps a {0} placeholder for composite formatting, then + for additive rates or -
		// otherwise, then the name.
		Symbol = additive ? "{0}+" + name : "{0}-" + name;
		RateFraction = rateFraction;
		// Each call passes this instance's RateFraction to calculateRate.
		ApplyRate = (decimal value, out decimal rateAmount) => calculateRate(value, RateFraction, out rateAmount);
		}

	public string Name { get; }
	public string Symbol { get; }
	public decimal RateFraction { get; }
	public ApplyRate ApplyRate { get; }
}

}
