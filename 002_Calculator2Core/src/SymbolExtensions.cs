/*
 * Puts a display symbol in parentheses unless it is a plain digit string or is already enclosed by
 * one delimiter pair, so it can stand as an operand. For example, "-5" becomes "(-5)", while
 * "12.5" is left unchanged.
 */
using System.Text.RegularExpressions;

namespace Calculator2.Core
{
	internal static class SymbolExtensions
	{
		public static string WrapInParenthesesExceptPositiveFixedPointNumber(this string symbol)
		{
			// Balancing groups require the outer pair to match each other. "(a)+(b)" therefore
			// fails and gets wrapped, while "((a)+(b))" passes.
			var isMatchingParentheses = new Regex(@"^\((?>[^()]+|\((?<open>)|\)(?<-open>))*(?(open)(?!))\)$");
			var isMatchingBracesOpenClose = new Regex(@"^\{.*\}$");
			var isMatchingPipes = new Regex(@"^\|.*\|$");
			var isMatchingCeilingOpenClose = new Regex(@"^\u2308.*\u2309$");
			var isMatchingFloorOpenClose = new Regex(@"^\u230A.*\u230B$");
			var fixedPointNumber = new Regex(@"^[0-9.,']+$");
			return fixedPointNumber.IsMatch(symbol) || isMatchingParentheses.IsMatch(symbol) || isMatchingBracesOpenClose.IsMatch(symbol) || isMatchingPipes.IsMatch(symbol) || isMatchingCeilingOpenClose.IsMatch(symbol) || isMatchingFloorOpenClose.IsMatch(symbol) ? symbol : "(" + symbol + ")";
		}
	}
}
