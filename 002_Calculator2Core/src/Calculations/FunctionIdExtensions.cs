/*
 * Joins function symbols so that later-enumerated ones come first; for a stack, the first-pushed
 * function's symbol leads the text.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calculator2.Core.Calculations
{
	internal static class FunctionIdExtensions
	{
		public static string ReduceToExpression(this IEnumerable<FunctionId> functionIds)
			=> functionIds.Aggregate(string.Empty, (current, function) => function.Symbol() + current);
	}
}
