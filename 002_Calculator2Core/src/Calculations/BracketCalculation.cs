/*
 * Tracks the nested bracket levels of a calculator entry on top of Calculation. An immutable stack
 * of Bracket records keeps each enclosing level's Calculation, and TopCalculation holds the
 * innermost level being typed. Every change returns a new instance. Steps that evaluate return a
 * BracketCalculationFromDependencies, so the injected functions, operations and precedence flag
 * are supplied only when that delegate is invoked. Closing a bracket evaluates the top level and
 * writes its value and symbol into the popped level's result, while two-argument function brackets
 * are closed by NextFunctionArgument.
 */
using System.Collections.Immutable;
using System.Linq;

namespace Calculator2.Core.Calculations
{
	internal delegate BracketCalculation<T> BracketCalculationFromDependencies<T>(IDependencies<T> dependencies);

	internal sealed class BracketCalculation<T>
	{
		public BracketCalculation(IImmutableStack<Bracket> brackets, Calculation<T> topCalculation)
		{
			Brackets = brackets;
			TopCalculation = topCalculation;
		}

		/// <summary>
		/// Stack enumeration runs top first, so Reverse lists the outermost bracket first; each
		/// bracket adds its saved text and opener, then the open inner level follows.
		/// </summary>
		public string Expression => Brackets.Reverse().Aggregate(string.Empty, (current, bracket)
			=> current + bracket.Expression) + TopCalculation.ReduceToExpression();

		public bool HasTwoArgumentFunction => Brackets.Any(x => x.IsTwoArgumentFunctionBracket);

		/// <summary>
		/// True only when the innermost open bracket is a plain one.
		/// </summary>
		public bool IsCalculatingBracket => Brackets.Any() && !Brackets.Peek().IsTwoArgumentFunctionBracket;

		private IImmutableStack<Bracket> Brackets { get; }

		private Calculation<T> TopCalculation { get; }

		public string ResultSymbol => TopCalculation.Result.Symbol;

		public T ResultValue => TopCalculation.Result.Value;

		/// <summary>
		/// Starting point with no brackets; the value doubles as the percentage base while no
		/// operator is pending.
		/// </summary>
		public static BracketCalculation<T> From(T value, string symbol)
		{
			var result = new Operand<T>(value, symbol);

			return new BracketCalculation<T>(ImmutableStack<Bracket>.Empty, new Calculation<T>(result, value));
		}

		/// <summary>
		/// Saves the current level and starts a fresh one seeded with the current result, which
		/// also becomes its percentage base.
		/// </summary>
		public BracketCalculation<T> AddBracket()
			=> new BracketCalculation<T>(Brackets.Push(Bracket.Standard(TopCalculation)), new Calculation<T>(TopCalculation.Result, TopCalculation.Result.Value));

		/// <summary>
		/// With no open bracket the returned delegate ignores its dependencies and gives back this
		/// same instance.
		/// </summary>
		public BracketCalculationFromDependencies<T> CloseBrackets(bool encloseInBrackets = true)
			=> Brackets.Any() ? CalculateTopCalculationAndAddResultToPreviousCalculation(encloseInBrackets) : (dependencies => this);

		/// <summary>
		/// Like AddBracket, but the saved bracket records the operator that will later join the
		/// first argument to the second.
		/// </summary>
		public BracketCalculation<T> AddTwoArgumentFunction(Operator @operator)
			=> new BracketCalculation<T>(Brackets.Push(new Bracket(TopCalculation, @operator)), new Calculation<T>(TopCalculation.Result, TopCalculation.Result.Value));

		/// <summary>
		/// Returns the private overload as a delegate, so the work runs only when dependencies are
		/// passed.
		/// </summary>
		public BracketCalculationFromDependencies<T> NextFunctionArgument() => NextFunctionArgument;

		public BracketCalculation<T> ChangeResult(T value, string symbol)
			=> new BracketCalculation<T>(Brackets, TopCalculation.ChangeResult(value, symbol));

		public BracketCalculation<T> AddFunction(FunctionId functionId)
			=> new BracketCalculation<T>(Brackets, TopCalculation.AddFunction(functionId));

		public BracketCalculationFromDependencies<T> AddOperator(Operator nextOperator)
			=> dependencies => new BracketCalculation<T>(Brackets, TopCalculation.AddOperator(nextOperator)(dependencies));

		public BracketCalculationFromDependencies<T> ReplaceOperator(Operator nextOperator)
			=> dependencies =>
			{
				var topCalculation = TopCalculation.ReplaceOperator(nextOperator)(dependencies);

				return new BracketCalculation<T>(Brackets, topCalculation);
			};

		public BracketCalculationFromDependencies<T> ApplyPercentage(T defaultPreviousValueForPercentage)
			=> dependencies => new BracketCalculation<T>(Brackets, TopCalculation.ApplyPercentage()(dependencies));

		public BracketCalculationFromDependencies<T> ExecuteCalculation() => ExecuteCalculation;

		private BracketCalculationFromDependencies<T> CalculateTopCalculationAndAddResultToPreviousCalculation(bool encloseInBrackets = false)
			=> dependencies =>
			{
				var resultCalculation = TopCalculation.ExecuteCalculation()(dependencies);

				var value = resultCalculation.Result.Value;

				var symbol = resultCalculation.Result.Symbol;

				if (encloseInBrackets)
				{
					symbol = "(" + symbol + ")";
				}

				// The popped previous level, not the top one, receives the evaluated result; e.g.
				// 2 × ( 3 + 4 becomes a level holding 2 × with result 7 and a parenthesised
				// symbol.
				var remainingBrackets = Brackets.Pop(out var previous);

				var previousCalculation = previous.Calculation.ChangeResult(value, symbol);

				return new BracketCalculation<T>(remainingBrackets, previousCalculation);
			};

		private BracketCalculation<T> NextFunctionArgument(IDependencies<T> dependencies)
		{
			if (!HasTwoArgumentFunction)
			{
				return this;
			}

			var calculation = this;

			// Peek cannot run on an empty stack here, because HasTwoArgumentFunction guarantees a
			// function bracket below; plain brackets are closed, with parentheses, until it
			// reaches the top.
			while (!calculation.Brackets.Peek().IsTwoArgumentFunctionBracket)
			{
				calculation = calculation.CloseBrackets()(dependencies);
			}

			var twoArgumentFunction = calculation.Brackets.Peek().TwoArgumentFunction;

			// The function bracket closes without extra parentheses and its operator is added,
			// making the first argument the left operand that awaits the second.
			return calculation.CloseBrackets(false)(dependencies).AddOperator(twoArgumentFunction)(dependencies);
		}

		private BracketCalculation<T> ExecuteCalculation(IDependencies<T> dependencies)
		{
			// While a two-argument function is open, executing leaves the state unchanged;
			// otherwise every bracket is closed innermost first before the last level is
			// evaluated.
			if (HasTwoArgumentFunction)
			{
				return this;
			}

			var calculation = this;

			while (calculation.Brackets.Any())
			{
				calculation = calculation.CloseBrackets()(dependencies);
			}

			var topCalculation = calculation.TopCalculation.ExecuteCalculation()(dependencies);

			return new BracketCalculation<T>(calculation.Brackets, topCalculation);
		}

		/// <summary>
		/// One saved level: the Calculation outside the bracket and, for a two-argument function,
		/// its operator; plain brackets leave TwoArgumentFunction at its default value.
		/// </summary>
		internal sealed class Bracket
		{
			public Bracket(Calculation<T> calculation, Operator @operator)
			{
				Calculation = calculation;
				TwoArgumentFunction = @operator;
				IsTwoArgumentFunctionBracket = true;
			}

			private Bracket(Calculation<T> calculation)
			{
				Calculation = calculation;
				IsTwoArgumentFunctionBracket = false;
			}

			public Calculation<T> Calculation { get; }

			public Operator TwoArgumentFunction { get; }

			public bool IsTwoArgumentFunctionBracket { get; }

			/// <summary>
			/// The saved level's text followed by its opener, which is the function's bracket
			/// symbol or a plain "(".
			/// </summary>
			public string Expression => Calculation.ReduceToExpression()
				+ (IsTwoArgumentFunctionBracket ? TwoArgumentFunction.BracketSymbol() : "(");

			public static Bracket Standard(Calculation<T> calculation) => new Bracket(calculation);
		}
	}
}
