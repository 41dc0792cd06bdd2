/*
 * Holds the immutable state of one calculator level. Result is the operand currently shown,
 * FunctionIds is a stack of unary functions still to be applied to it, and OperandOperators is a
 * stack of left operands with their pending operators. Methods that evaluate return a
 * CalculationFromDependencies, so functions, operations, percentage and the precedence flag come
 * from the IDependencies passed when the delegate is invoked. Evaluation applies pending functions
 * first, then pops operand-operator pairs, combining each with the running result.
 */
using System;
using System.Collections.Immutable;
using System.Linq;

namespace Calculator2.Core.Calculations
{
	internal delegate Calculation<T> CalculationFromDependencies<T>(IDependencies<T> dependencies);

	internal sealed class Calculation<T>
	{
		/// <summary>
		/// Base that ApplyPercentage uses when no operator is pending.
		/// </summary>
		private readonly T _defaultPreviousValueForPercentage;

		public Calculation(Operand<T> result, T defaultPreviousValueForPercentage)
			: this(result, ImmutableStack<FunctionId>.Empty, ImmutableStack<OperandOperator<T>>.Empty, defaultPreviousValueForPercentage)
		{
		}

		private Calculation(Operand<T> result, IImmutableStack<FunctionId> functionIds, IImmutableStack<OperandOperator<T>> operandOperators, T defaultPreviousValueForPercentage)
		{
			_defaultPreviousValueForPercentage = defaultPreviousValueForPercentage;
			Result = result;
			FunctionIds = functionIds;
			OperandOperators = operandOperators;
		}

		public Operand<T> Result { get; }

		public IImmutableStack<FunctionId> FunctionIds { get; }

		public IImmutableStack<OperandOperator<T>> OperandOperators { get; }

		public string ReduceToExpression() => OperandOperators.ReduceToExpression() + FunctionIds.ReduceToExpression();

		public Calculation<T> ChangeResult(T value, string symbol) => new Calculation<T>(new Operand<T>(value, symbol), FunctionIds, OperandOperators, _defaultPreviousValueForPercentage);

		public Calculation<T> AddFunction(FunctionId functionId) => new Calculation<T>(Result, FunctionIds.Push(functionId), OperandOperators, _defaultPreviousValueForPercentage);

		public CalculationFromDependencies<T> ExecuteAllFunctions()
			=> (dependencies => new Calculation<T>(Result.ApplyFunctions(FunctionIds, dependencies.GetFunction), ImmutableStack<FunctionId>.Empty, OperandOperators, _defaultPreviousValueForPercentage));

		public CalculationFromDependencies<T> AddOperator(Operator nextOperator)
			=> (dependencies =>
			{
				// Pending operations run until the new operator takes precedence over the top
				// pending one; with precedence on, after 2 + 3 pressing × pushes 3 × at once,
				// while pressing + reduces to 5 and pushes 5 +.
				var calc = ExecuteCalculation(c => nextOperator.HasPrecedenceOver(c.OperandOperators.First().Operator, dependencies.OperatorPrecedence))(dependencies);
				var operandOperator = new OperandOperator<T>(calc.Result, nextOperator);
				var operandOperators = calc.OperandOperators.Push(operandOperator);

				// The pushed left operand also becomes the shown result.
				return new Calculation<T>(operandOperator.Operand, calc.FunctionIds, operandOperators, _defaultPreviousValueForPercentage);
			});

		public CalculationFromDependencies<T> ReplaceOperator(Operator nextOperator)
			=> dependencies =>
			{
				if (!OperandOperators.Any())
				{
					return this;
				}

				var calcExceptTopOperation = OperandOperators.Pop(out var topOperation);

				var previousOperator = topOperation.Operator;

				var previousOperand = topOperation.Operand;

				// When the new operator binds tighter than the one it replaces, the earlier
				// operand's symbol is parenthesised so the text shows it as one unit; the popped
				// pair is then re-added with the new operator.
				var newOperand = nextOperator.HasPrecedenceOver(previousOperator, dependencies.OperatorPrecedence)
					? new Operand<T>(previousOperand.Value, previousOperand.Symbol.WrapInParenthesesExceptPositiveFixedPointNumber())
					: Result;

				var calc = new Calculation<T>(newOperand, FunctionIds, calcExceptTopOperation, _defaultPreviousValueForPercentage);

				return calc.AddOperator(nextOperator)(dependencies);
			};

		public CalculationFromDependencies<T> ApplyPercentage()
			=> dependencies =>
			{
				// The base is the most recent pending left operand, else the stored default; with
				// 200 + pending and 10 shown, CalculatePercentage receives (10, 200).
				var lastUserInputtedValueForPercentage = OperandOperators.Any()
					? OperandOperators.First().Operand.Value
					: _defaultPreviousValueForPercentage;

				var calculatedPercentage = dependencies.CalculatePercentage(Result.Value, lastUserInputtedValueForPercentage);

				var percentageSymbol = Result.Symbol.WrapInParenthesesExceptPositiveFixedPointNumber() + "%";

				return ChangeResult(calculatedPercentage, percentageSymbol);
			};

		/// <summary>
		/// A predicate that is always false means every pending function and operation is
		/// evaluated.
		/// </summary>
		public CalculationFromDependencies<T> ExecuteCalculation() => ExecuteCalculation(c => false);

		private CalculationFromDependencies<T> ExecuteCalculation(Func<Calculation<T>, bool> doesNextOperatorHavePrecedence) => dependencies =>
		{
			var calc = ExecuteAllFunctions()(dependencies);

			// First on the immutable stack reads the top pair, and the predicate is only called
			// while a pair exists.
			while (calc.OperandOperators.Any() && !doesNextOperatorHavePrecedence(calc))
			{
				calc = calc.ExecuteTopOperation(calc.Result)(dependencies);
			}

			return calc;
		};

		/// <summary>
		/// Pops the top pair and combines its left operand with the given right operand; the
		/// combined operand becomes the new result.
		/// </summary>
		private CalculationFromDependencies<T> ExecuteTopOperation(Operand<T> secondOperand) => dependencies =>
		{
			var remainingOperandOperators = OperandOperators.Pop(out var topOperation);

			return new Calculation<T>(topOperation.ExecuteOperation(secondOperand, dependencies.GetOperation), FunctionIds, remainingOperandOperators, _defaultPreviousValueForPercentage);
		};
	}
}
