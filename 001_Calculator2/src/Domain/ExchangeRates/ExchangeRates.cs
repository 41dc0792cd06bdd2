/*
 * Immutable snapshot of currency rates, the time they were last updated, and the status of the
 * latest update request. Convert scales an amount by the ratio of two rates. The With methods
 * return new snapshots that either merge fresh rates or change only the status.
 */
using System;
using System.Collections.Immutable;
using Calculator2.Common;
using Calculator2.Domain.Currencies;

namespace Calculator2.Domain.ExchangeRates
{
    internal class ExchangeRates
    {
        public ExchangeRates(IImmutableDictionary<CurrencyCode, decimal> rates, DateTime lastUpdated, 
            AsyncTaskStatus status = AsyncTaskStatus.Unknown)
        {
            Rates = rates;
            LastUpdated = lastUpdated;
            Status = status;
        }

        public IImmutableDictionary<CurrencyCode, decimal> Rates { get; }
        public DateTime LastUpdated { get; }
        public AsyncTaskStatus Status { get; }

        public static ExchangeRates Empty => new ExchangeRates(ImmutableDictionary<CurrencyCode, decimal>.Empty, DateTime.MinValue);

        /// <summary>
        /// Result is value × to-rate ÷ from-rate; for example, 10 with a from rate of 2 and a to
        /// rate of 3 gives 15. An unknown from code returns zero instead of dividing by zero, and
        /// an unknown to code also yields zero.
        /// </summary>
        public decimal Convert(decimal value, CurrencyCode convertFromCode, CurrencyCode convertToCode)
        {
            var convertFromRate = Rate(convertFromCode);
            if (convertFromRate != decimal.Zero)
                return value * Rate(convertToCode) / convertFromRate;
            return decimal.Zero;
        }

        public ExchangeRates WithUpdatedRates(TimestampedExchangeRates timestampedExchangeRates)
        {
            // SetItems overwrites the codes present in the update and keeps the codes absent from
            // it.
            var rates = Rates.SetItems(timestampedExchangeRates.ExchangeRates);
            var lastUpdated = timestampedExchangeRates.Timestamp;
            return new ExchangeRates(rates, lastUpdated, AsyncTaskStatus.Fulfilled);
        }

        public ExchangeRates WithPendingStatus() => new ExchangeRates(Rates, LastUpdated, AsyncTaskStatus.Pending);
        public ExchangeRates WithRejectedStatus() => new ExchangeRates(Rates, LastUpdated, AsyncTaskStatus.Rejected);

        private decimal Rate(CurrencyCode currencyCode) => Rates.ContainsKey(currencyCode)
            ? Rates[currencyCode]
            : 0;
    }
}
