/*
 * Binary operators pushed with a left operand in Calculation; Add is the default value, which
 * plain brackets keep as their TwoArgumentFunction.
 */
namespace Calculator2.Core
{
	public enum Operator
	{
		Add,

		Subtract,

		Multiply,

		ImplicitMultiply,

		Divide,

		Modulo,

		Exponentiate,

		NthRoot,

		LogX,

		Combination,

		Permutation,

		And,

		Or,

		Xor,

		ShiftLeft,

		ShiftRight,

		SimpleInterest,

		CompoundInterest,

		FutureValueOfInvestment,

		PresentValueOfInvestment,

		InvestmentTerm,

		FutureValueOfAnnuity,

		AnnuityPayment,

		AnnuityTerm,

		LoanAmount,

		LoanPayment,

		LoanTerm
	}
}
