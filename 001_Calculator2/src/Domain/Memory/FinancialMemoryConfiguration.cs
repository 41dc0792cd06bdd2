/*
 * Builds a lookup that turns a memory function id into a decimal cash-flow function bound to one
 * interest rate. The rate is captured by the returned closure, so every lookup made through it
 * uses the rate given to GetMemoryFunction.
 */
using System;
using System.Collections.Generic;
using Calculator2.Core.Financial;

namespace Calculator2.Domain.Memory
{
    internal static class FinancialMemoryConfiguration
    {
        public static Func<MemoryFunctionId, Func<IEnumerable<decimal>, decimal?>> GetMemoryFunction(InterestRate rate)
        {
            return functionId =>
            {
                switch (functionId)
                {
                    case MemoryFunctionId.NetPresentValue:
                        return FinancialCashFlowFunction.NetPresentValue(rate);
                    case MemoryFunctionId.InternalRateOfReturn:
                        // The internal rate of return needs only the rate's payment schedule, not
                        // the whole rate.
                        return FinancialCashFlowFunction.InternalRateOfReturn(rate.PaymentSchedule);
                    default:
                        // Only NPV and IRR are handled here, so any other id throws when it is
                        // looked up, before any values are supplied.
                        throw new ArgumentOutOfRangeException();
                }
            };
        }
    }
}
