/*
 * Reducer for the rates snapshot. Loading stored rates and a fulfilled update both merge the rates
 * and mark the status fulfilled. Starting or failing an update changes only the status and keeps
 * the current rates and timestamp.
 */
using Flux;

namespace Calculator2.Domain.ExchangeRates
{
    internal static class Reducers
    {
        public static ExchangeRates Reduce(ExchangeRates model, IReduxAction action)
        {
            switch (action)
            {
                case LoadExchangeRatesAction loadExchangeRatesAction:
                    return model.WithUpdatedRates(loadExchangeRatesAction.TimestampedExchangeRates);
                case UpdateExchangeRatesAction _:
                    return model.WithPendingStatus();
                case UpdateExchangeRatesFulfilledAction updateExchangeRatesFulfilledAction:
                    return model.WithUpdatedRates(updateExchangeRatesFulfilledAction.TimestampedExchangeRates);
                case UpdateExchangeRatesRejectedAction _:
                    return model.WithRejectedStatus();
            }

            // Unhandled actions return the same instance.
            return model;
        }
    }
}
