/*
 * Supplies display text and ordering rules for calculator operators. Expression renders an
 * operator with its operands from the two format tables, choosing the one-operand form while the
 * second operand is still missing. BracketSymbol gives the opening text for two-argument
 * functions. HasPrecedenceOver combines IsTwoArgumentFunction with the precedence table to decide
 * whether one operator binds before another. Every lookup indexes a static table directly, so an
 * operator absent from that table throws KeyNotFoundException.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calculator2.Core
{
	internal static class OperationEnumExtensions
	{
		/// <summary>
		/// Opening text for a two-argument function before any operand is known. Its keys are the
		/// same operators as TwoArgumentFunctions, so BracketSymbol throws for any other operator.
		/// </summary>
		private static readonly IReadOnlyDictionary<Operator, string> TwoArgumentFunctionBracketSymbols =
			new Dictionary<Operator, string>
				{
					{Operator.NthRoot, "\u207F\u221A("},
					{Operator.LogX, "log\u2093 ("},
					{Operator.Combination, "\u207FC\u1d63 (n = "},
					{Operator.Permutation, "\u207FP\u1d63 (n = "},
					{Operator.ShiftLeft, "ShL ("},
					{Operator.ShiftRight, "ShR ("},
					{Operator.SimpleInterest, "simple int (pv = "},
					{Operator.CompoundInterest, "comp int (pv = "},
					{Operator.FutureValueOfInvestment, "fv of inv (pv = "},
					{Operator.PresentValueOfInvestment, "pv of inv (fv = "},
					{Operator.InvestmentTerm, "inv term (pv = "},
					{Operator.FutureValueOfAnnuity, "fv of ann (pymt = "},
					{Operator.AnnuityPayment, "ann pymt (fv = "},
					{Operator.AnnuityTerm, "ann term (fv = "},
					{Operator.LoanAmount, "loan amt (pymt = "},
					{Operator.LoanPayment, "loan pymt (amt = "},
					{Operator.LoanTerm, "loan term (amt = "}
				};

		/// <summary>
		/// Formats for an expression whose second operand is not yet entered, each ending where
		/// that operand would go. For example, Add with "3" gives "3 + ", and ShiftLeft with "5"
		/// gives "ShL (5; ".
		/// </summary>
		private static readonly IReadOnlyDictionary<Operator, string> SingleOperandFormats =
			new Dictionary<Operator, string>
				{
					{Operator.Add, "{0} + "},
					{Operator.Subtract, "{0} - "},
					{Operator.Multiply, "{0} \u00D7 "},
					{Operator.ImplicitMultiply, "{0} \u00B7 "},
					{Operator.Divide, "{0} \u00F7 "},
					{Operator.Modulo, "{0} mod "},
					{Operator.Exponentiate, "{0} ^ "},
					{Operator.NthRoot, "\u207F\u221A({0}; n = "},
					{Operator.LogX, "log\u2093 ({0}; x = "},
					{Operator.Combination, "\u207FC\u1d63 ({0}; r = "},
					{Operator.Permutation, "\u207FP\u1d63 ({0}; r = "},
					{Operator.And, "{0} And "},
					{Operator.Or, "{0} Or "},
					{Operator.Xor, "{0} Xor "},
					{Operator.ShiftLeft, "ShL ({0}; "},
					{Operator.ShiftRight, "ShR ({0}; "},
					{Operator.SimpleInterest, "simple int ({0}; term = "},
					{Operator.CompoundInterest, "comp int ({0}; term = "},
					{Operator.FutureValueOfInvestment, "fv of inv ({0}; term = "},
					{Operator.PresentValueOfInvestment, "pv of inv ({0}; term = "},
					{Operator.InvestmentTerm, "inv term ({0}; fv = "},
					{Operator.FutureValueOfAnnuity, "fv of ann ({0}; term = "},
					{Operator.AnnuityPayment, "ann pymt ({0}; term = "},
					{Operator.AnnuityTerm, "ann term ({0}; pymt = "},
					{Operator.LoanAmount, "loan amt ({0}; term = "},
					{Operator.LoanPayment, "loan pymt ({0}; term = "},
					{Operator.LoanTerm, "loan term ({0}; pymt = "}
				};

		/// <summary>
		/// Complete forms with both operands, where the function entries also close their bracket.
		/// For example, ShiftLeft with "5" and "2" gives "ShL (5; 2)".
		/// </summary>
		private static readonly IReadOnlyDictionary<Operator, string> DualOperandFormats =
			new Dictionary<Operator, string>
				{
					{Operator.Add, "{0} + {1}"},
					{Operator.Subtract, "{0} - {1}"},
					{Operator.Multiply, "{0} \u00D7 {1}"},
					{Operator.ImplicitMultiply, "{0} \u00B7 {1}"},
					{Operator.Divide, "{0} \u00F7 {1}"},
					{Operator.Modulo, "{0} mod {1}"},
					{Operator.Exponentiate, "{0} ^ {1}"},
					{Operator.NthRoot, "\u207F\u221A({0}; {1})"},
					{Operator.LogX, "log\u2093 ({0}; {1})"},
					{Operator.Combination, "\u207FC\u1d63 ({0}; {1})"},
					{Operator.Permutation, "\u207FP\u1d63 ({0}; {1})"},
					{Operator.And, "{0} And {1}"},
					{Operator.Or, "{0} Or {1}"},
					{Operator.Xor, "{0} Xor {1}"},
					{Operator.ShiftLeft, "ShL ({0}; {1})"},
					{Operator.ShiftRight, "ShR ({0}; {1})"},
					{Operator.SimpleInterest, "simple int ({0}; {1})"},
					{Operator.CompoundInterest, "comp int ({0}; {1})"},
					{Operator.FutureValueOfInvestment, "fv of inv ({0}; {1})"},
					{Operator.PresentValueOfInvestment, "pv of inv ({0}; {1})"},
					{Operator.InvestmentTerm, "inv term ({0}; {1})"},
					{Operator.FutureValueOfAnnuity, "fv of ann ({0}; {1})"},
					{Operator.AnnuityPayment, "ann pymt ({0}; {1})"},
					{Operator.AnnuityTerm, "ann term ({0}; {1})"},
					{Operator.LoanAmount, "loan amt ({0}; {1})"},
					{Operator.LoanPayment, "loan pymt ({0}; {1})"},
					{Operator.LoanTerm, "loan term ({0}; {1})"}
				};

		/// <summary>
		/// Binding strength, where a higher number binds tighter: the bitwise operators are 0,
		/// additive 1, multiplicative 2, Exponentiate 3 and each two-argument function 4. Going by
		/// value alone, two operators on the same level never outrank each other.
		/// </summary>
		private static readonly IReadOnlyDictionary<Operator, byte> PrecedenceValues = new Dictionary<Operator, byte>
			{
				{Operator.And, 0},
				{Operator.Or, 0},
				{Operator.Xor, 0},
				{Operator.Add, 1},
				{Operator.Subtract, 1},
				{Operator.Multiply, 2},
				{Operator.ImplicitMultiply, 2},
				{Operator.Divide, 2},
				{Operator.Modulo, 2},
				{Operator.Exponentiate, 3},
				{Operator.NthRoot, 4},
				{Operator.LogX, 4},
				{Operator.Combination, 4},
				{Operator.Permutation, 4},
				{Operator.ShiftLeft, 4},
				{Operator.ShiftRight, 4},
				{Operator.SimpleInterest, 4},
				{Operator.CompoundInterest, 4},
				{Operator.FutureValueOfInvestment, 4},
				{Operator.PresentValueOfInvestment, 4},
				{Operator.InvestmentTerm, 4},
				{Operator.FutureValueOfAnnuity, 4},
				{Operator.AnnuityPayment, 4},
				{Operator.AnnuityTerm, 4},
				{Operator.LoanAmount, 4},
				{Operator.LoanPayment, 4},
				{Operator.LoanTerm, 4}
			};

		/// <summary>
		/// Searched by a linear Contains scan. It lists the same operators as the bracket-symbol
		/// table and as precedence level 4.
		/// </summary>
		private static readonly Operator[] TwoArgumentFunctions =
			{
				Operator.NthRoot,
				Operator.LogX,
				Operator.Combination,
				Operator.Permutation,
				Operator.ShiftLeft,
				Operator.ShiftRight,
				Operator.SimpleInterest,
				Operator.CompoundInterest,
				Operator.FutureValueOfInvestment,
				Operator.PresentValueOfInvestment,
				Operator.InvestmentTerm,
				Operator.FutureValueOfAnnuity,
				Operator.AnnuityPayment,
				Operator.AnnuityTerm,
				Operator.LoanAmount,
				Operator.LoanPayment,
				Operator.LoanTerm
			};

		public static bool IsTwoArgumentFunction(this Operator @operator)
		{
			return TwoArgumentFunctions.Contains(@operator);
		}

		public static string NameAsString(this Operator @operator)
		{
			// ImplicitMultiply reports the name Multiply, so both multiplication forms share one
			// name; every other operator uses its own enum member name.
			return @operator != Operator.ImplicitMultiply ? @operator.ToString() : Operator.Multiply.ToString();
		}

		public static string BracketSymbol(this Operator @operator)
		{
			// Throws KeyNotFoundException unless IsTwoArgumentFunction is true for the operator.
			return TwoArgumentFunctionBracketSymbols[@operator];
		}

		public static string Expression(this Operator @operator, string operand1, string operand2)
		{
			// A null or empty second operand selects the open-ended format. Operand1 is inserted
			// as given, without any extra bracketing.
			return string.IsNullOrEmpty(operand2)
				       ? string.Format(SingleOperandFormats[@operator], operand1)
				       : string.Format(DualOperandFormats[@operator], operand1, operand2);
		}

		public static bool HasPrecedenceOver(this Operator @operator, Operator otherOperator, bool operatorPrecedence)
		{
			// A two-argument function outranks anything, even when operatorPrecedence is false.
			// Otherwise the level must be strictly higher and the flag on: Multiply over Add is 2
			// > 1, so true, while Add over Subtract is 1 > 1, so false. Short-circuiting means
			// PrecedenceValue runs only when the flag is true.
			return @operator.IsTwoArgumentFunction() ||
				   (operatorPrecedence && PrecedenceValue(@operator) > PrecedenceValue(otherOperator));
		}

		private static byte PrecedenceValue(this Operator @operator)
		{
			// Throws KeyNotFoundException for an operator missing from PrecedenceValues.
			return PrecedenceValues[@operator];
		}
	}
}
