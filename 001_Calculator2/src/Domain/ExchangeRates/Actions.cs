/*
 * Action messages for the exchange-rate flow: a request to update, a load of stored rates, and the
 * fulfilled or rejected outcome of an update. The two that carry rates receive them through the
 * constructor and expose them read-only.
 */
using Flux;

namespace Calculator2.Domain.ExchangeRates
{
    class UpdateExchangeRatesAction : IReduxAction { }

    class LoadExchangeRatesAction : IReduxAction
    {
        public LoadExchangeRatesAction(TimestampedExchangeRates timestampedExchangeRates) =>
            TimestampedExchangeRates = timestampedExchangeRates;

        public TimestampedExchangeRates TimestampedExchangeRates { get; }
    }

    class UpdateExchangeRatesFulfilledAction : IReduxAction
    {
        public UpdateExchangeRatesFulfilledAction(TimestampedExchangeRates timestampedExchangeRates) =>
            TimestampedExchangeRates = timestampedExchangeRates;

        public TimestampedExchangeRates TimestampedExchangeRates { get; }
    }

    /// <summary>
    /// A rejected update carries no data, because its handlers only need to know that the fetch
    /// failed.
    /// </summary>
    class UpdateExchangeRatesRejectedAction : IReduxAction { }
}
