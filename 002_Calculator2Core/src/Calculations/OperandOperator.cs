/*
 * Stores a left operand with the operator waiting for its right operand; ExecuteOperation looks up
 * the operation, combines both values and joins both symbols through Operator.Expression.
 */
namespace Calculator2.Core.Calculations
{
	internal struct OperandOperator<T>
	{
		public OperandOperator(Operand<T> operand, Operator @operator)
		{
			Operand = operand;
			Operator = @operator;
		}

		public Operand<T> Operand { get; }

		public Operator Operator { get; }

		public Operand<T> ExecuteOperation(Operand<T> secondOperand, GetOperation<T> getOperation)
		{
			var calculatedValue = getOperation(Operator)(Operand.Value, secondOperand.Value);

			var symbol = Operator.Expression(Operand.Symbol, secondOperand.Symbol);

			return new Operand<T>(calculatedValue, symbol);
		}
	}
}
