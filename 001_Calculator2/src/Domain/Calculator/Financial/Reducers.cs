/*
 * Handles enriched financial rate actions in two parallel ways. Reduce turns each into a Rate and
 * passes it to the calculator's rate function. ReduceRate builds a function from a value to a
 * FinancialRateInfo holding the amount the rate yields on that value. Other actions tagged for the
 * financial calculator go to the shared calculator reducer and reset the rate info to empty.
 * Actions for other calculators leave both the calculator and the rate info as they were. The
 * ToRate helpers fix which rate function and flag each action type uses.
 */
using System;
using Calculator2.Core;
using Calculator2.Core.Financial;
using Flux;

namespace Calculator2.Domain.Calculator.Financial
{
    /// <summary>
    /// The parameterless constructor leaves RateName null and RateAmount zero, which RateExpression
    /// treats as no rate to show.
    /// </summary>
    internal sealed class FinancialRateInfo
    {
        public FinancialRateInfo(decimal rateAmount, string rateName)
        {
            RateAmount = rateAmount;
            RateName = rateName;
        }

        public FinancialRateInfo()
        {
        }

        public decimal RateAmount { get; }
        public string RateName { get; }
        /// <summary>
        /// Joins the name and the formatted amount, e.g. name "Tax" and amount 5 give "Tax = "
        /// followed by 5 formatted with the given options. Returns an empty string when there is no
        /// name.
        /// </summary>
        public string RateExpression(NumberFormatOptions numberFormatOptions)
        {
            if (!string.IsNullOrEmpty(RateName))
                return RateName + " = " + Core.Decimal.DecimalFormatter.Format(numberFormatOptions)(RateAmount);
            return string.Empty;
        }
    }
    
    internal static class Reducers
    {
        public static CalculatorFromDependencies<decimal> Reduce(Core.Calculator<decimal> calculator, IReduxAction action)
        {
            switch (action)
            {
                // The enriched actions are also financial CalculatorActions, so they must be
                // matched before the general case below, or they would be routed to the shared
                // reducer instead.
                case EnrichedAddTaxAction addTax: return calculator.RateFunction(addTax.ToRate());
                case EnrichedSubtractTaxAction subtractTax: return calculator.RateFunction(subtractTax.ToRate());
                case EnrichedMarkupAction markup: return calculator.RateFunction(markup.ToRate());
                case EnrichedDiscountAction discount: return calculator.RateFunction(discount.ToRate());
                case CalculatorAction calculatorAction
                    when calculatorAction.Calculator == Calculator.Financial:
                    return Domain.Calculator.Reducers.Reduce(calculator, action);
                default: return _ => calculator;
            }
        }

        public static Func<decimal, FinancialRateInfo> ReduceRate(FinancialRateInfo rateInfo, IReduxAction action)
        {
            // The action is only inspected when the returned function is called, so the caller
            // supplies the value the rate applies to at that point.
            return (value) =>
            {
                switch (action)
                {
                    case EnrichedAddTaxAction addTax:
                        {
                            Rate rate = addTax.ToRate();
                            // The out parameter gives the amount stored in the info; the return
                            // value of ApplyRate is not used here.
                            rate.ApplyRate(value, out var amount);
                            return new FinancialRateInfo(amount, rate.Name);
                        }
                    case EnrichedSubtractTaxAction subtractTax:
                        {
                            Rate rate = subtractTax.ToRate();
                            rate.ApplyRate(value, out var amount);
                            return new FinancialRateInfo(amount, rate.Name);
                        }
                    case EnrichedMarkupAction markup:
                        {
                            Rate rate = markup.ToRate();
                            rate.ApplyRate(value, out var amount);
                            return new FinancialRateInfo(amount, rate.Name);
                        }
                    case EnrichedDiscountAction discount:
                        {
                            Rate rate = discount.ToRate();
                            rate.ApplyRate(value, out var amount);
                            return new FinancialRateInfo(amount, rate.Name);
                        }
                    case CalculatorAction calculatorAction
                    when calculatorAction.Calculator == Calculator.Financial:
                        {
                            // Any other financial calculator action clears the info, so a rate
                            // expression lasts only until the next action on this calculator.
                            return new FinancialRateInfo();
                        }
                    // Actions for other calculators keep the previous info unchanged.
                    default: return rateInfo;
                }
            };
        }

        /// <summary>
        /// Add tax and markup both use the AddTax function with the flag set to true. Subtract tax
        /// uses BeforeTax and discount uses Discount, both with the flag false.
        /// </summary>
        private static Rate ToRate(this EnrichedAddTaxAction a)
        {
            return new Rate(a.Name, true, a.Rate, new CalculateRate(RateFunction.AddTax));
        }
        
        private static Rate ToRate(this EnrichedSubtractTaxAction a)
        {
            return new Rate(a.Name, false, a.Rate, new CalculateRate(RateFunction.BeforeTax));
        }
        
        private static Rate ToRate(this EnrichedMarkupAction a)
        {
            return new Rate(a.Name, true, a.Rate, new CalculateRate(RateFunction.AddTax));
        }

        private static Rate ToRate(this EnrichedDiscountAction a)
        {
            return new Rate(a.Name, false, a.Rate, new CalculateRate(RateFunction.Discount));
        }
    }
}
