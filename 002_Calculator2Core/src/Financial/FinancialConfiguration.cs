/*
 * Assembles the decimal calculator's dependencies for financial mode, where some operations and
 * functions need an interest rate, payment type or payment schedule. Dependencies builds
 * GetOperation and GetFunction closures that capture these settings. Each lookup first tries the
 * plain decimal tables from DecimalConfiguration, then the rate-bound financial tables, and
 * finally throws ArgumentOutOfRangeException. Financial table entries are factories, so the rate
 * and payment type are bound into a new delegate on every lookup.
 */
using System;
using System.Collections.Generic;
using Calculator2.Core.Decimal;

namespace Calculator2.Core.Financial {
public static class FinancialConfiguration {
	/// <summary>
	/// GetFunction receives interestRate's own schedule, so period conversions use the same
	/// payments per year as the rate.
	/// </summary>
	public static Dependencies<decimal> Dependencies(bool operatorPrecedence, NumberFormatOptions options, InterestRate interestRate, PaymentType paymentType) => new Dependencies<decimal> {
			OperatorPrecedence = operatorPrecedence,
			GetFunction = GetFunction(interestRate, interestRate.PaymentSchedule),
			GetOperation = GetOperation(interestRate, paymentType),
			CalculatePercentage = DecimalOperation.Percentage,
			Format = DecimalFormatter.Format(options),
			InvariantFormat = DecimalFormatter.InvariantFormat,
			TryParse = DecimalParser.TryParse
		};

	/// <summary>
	/// Operations needing only the rate; each entry takes the InterestRate and returns the
	/// two-operand delegate.
	/// </summary>
	static readonly IReadOnlyDictionary<Operator, Func<InterestRate, Func<decimal, decimal, decimal>>> FinancialOperationsByOperator =
		new Dictionary<Operator, Func<InterestRate, Func<decimal, decimal, decimal>>> {
			{ Operator.SimpleInterest, FinancialOperation.SimpleInterest },
			{ Operator.CompoundInterest, FinancialOperation.CompoundInterest },
			{ Operator.FutureValueOfInvestment, FinancialOperation.FutureValueOfInvestment },
			{ Operator.PresentValueOfInvestment, FinancialOperation.PresentValueOfInvestment },
			{ Operator.InvestmentTerm, FinancialOperation.InvestmentTerm }
		};

	/// <summary>
	/// Annuity and loan operations also take the payment type, which changes the discount rate they
	/// divide by.
	/// </summary>
	static readonly IReadOnlyDictionary<Operator, Func<InterestRate, PaymentType, Func<decimal, decimal, decimal>>> TimeValueOfMoneyOperationsByOperator =
		new Dictionary<Operator, Func<InterestRate, PaymentType, Func<decimal, decimal, decimal>>> {
			{ Operator.FutureValueOfAnnuity, FinancialOperation.FutureValueOfAnnuity},
			{ Operator.AnnuityPayment, FinancialOperation.AnnuityPayment},
			{ Operator.AnnuityTerm, FinancialOperation.AnnuityTerm},
			{ Operator.LoanAmount, FinancialOperation.LoanAmount},
			{ Operator.LoanPayment, FinancialOperation.LoanPayment},
			{ Operator.LoanTerm, FinancialOperation.LoanTerm},
		};

	static readonly IReadOnlyDictionary<FunctionId, Func<InterestRate, Func<decimal, decimal>>> FinancialFunctionsByFunctionId =
		new Dictionary<FunctionId, Func<InterestRate, Func<decimal, decimal>>> {
			{ FunctionId.PresentValueOfPerpetuity, FinancialFunction.PresentValueOfPerpetuity },
			{ FunctionId.PerpetuityPayment, FinancialFunction.PerpetuityPayment }
		};

	/// <summary>
	/// Period conversions depend only on the schedule, not on the rate value.
	/// </summary>
	static readonly IReadOnlyDictionary<FunctionId, Func<PaymentSchedule, Func<decimal, decimal>>> FinancialPeriodFunctionsByFunctionId =
		new Dictionary<FunctionId, Func<PaymentSchedule, Func<decimal, decimal>>> {
			{ FunctionId.PeriodsToYears, FinancialFunction.PeriodsToYears },
			{ FunctionId.YearsToPeriods, FinancialFunction.YearsToPeriods }
		};

	/// <summary>
	/// Decimal entries win: an operator present in both a decimal and a financial table resolves to
	/// the decimal delegate because that table is checked first.
	/// </summary>
	static GetOperation<decimal> GetOperation(InterestRate rate, PaymentType paymentType) => @operator => {
			if (DecimalConfiguration.OperationsByOperator.ContainsKey(@operator)) {
				return DecimalConfiguration.OperationsByOperator[@operator];
				}

			if (FinancialOperationsByOperator.ContainsKey(@operator)) {
				return FinancialOperationsByOperator[@operator](rate);
				}

			if (TimeValueOfMoneyOperationsByOperator.ContainsKey(@operator)) {
				return TimeValueOfMoneyOperationsByOperator[@operator](rate, paymentType);
				}

			throw new ArgumentOutOfRangeException(nameof(@operator), @operator, null);
		};

	/// <summary>
	/// Same order as GetOperation: decimal functions, then rate-bound functions, then
	/// schedule-bound ones.
	/// </summary>
	static GetFunction<decimal> GetFunction(InterestRate rate, PaymentSchedule paymentSchedule) => function => {
			if (DecimalConfiguration.FunctionsByFunctionId.ContainsKey(function)) {
				return DecimalConfiguration.FunctionsByFunctionId[function];
				}

			if (FinancialFunctionsByFunctionId.ContainsKey(function)) {
				return FinancialFunctionsByFunctionId[function](rate);
				}

			if (FinancialPeriodFunctionsByFunctionId.ContainsKey(function)) {
				return FinancialPeriodFunctionsByFunctionId[function](paymentSchedule);
				}

			throw new ArgumentOutOfRangeException(nameof(function), function, null);
		};
}

}
