/*
 * Builds the pending-operations text starting from the top pair; each lower pair's operand and
 * operator wrap the text built so far, so the bottom pair ends outermost.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calculator2.Core.Calculations
{
	internal static class OperandOperatorExtensions
	{
		public static string ReduceToExpression<T>(this IEnumerable<OperandOperator<T>> operandOperators)
			=> operandOperators.Aggregate(string.Empty, (current, operandOperator) => operandOperator.Operator.Expression(operandOperator.Operand.Symbol, current));
	}
}
