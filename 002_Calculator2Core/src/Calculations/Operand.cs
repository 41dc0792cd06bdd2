/*
 * Pairs a value with its display text, and applying functions updates both: each function takes
 * the previous value and wraps the previous symbol through FunctionId.Expression.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calculator2.Core.Calculations
{
	internal struct Operand<T>
	{
		public Operand(T value, string symbol)
		{
			Value = value;
			Symbol = symbol;
		}

		public T Value { get; }

		public string Symbol { get; }

		/// <summary>
		/// Functions apply in enumeration order, which for a stack means the most recently pushed
		/// one first.
		/// </summary>
		public Operand<T> ApplyFunctions(IEnumerable<FunctionId> functionIds, GetFunction<T> getFunction)
			=> functionIds.Aggregate(this, (current, function) => current.ApplyFunction(function, getFunction));

		private Operand<T> ApplyFunction(FunctionId functionId, GetFunction<T> getFunction)
		{
			var calculatedValue = getFunction(functionId)(Value);

			var symbol = functionId.Expression(Symbol);

			return new Operand<T>(calculatedValue, symbol);
		}
	}
}
