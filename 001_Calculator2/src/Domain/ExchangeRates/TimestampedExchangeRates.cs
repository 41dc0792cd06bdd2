/*
 * Pairs a plain rates dictionary with the time it was taken. Current stamps it with the current
 * UTC time, and Default gives an empty set at DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using Calculator2.Domain.Currencies;

namespace Calculator2.Domain.ExchangeRates
{
    public class TimestampedExchangeRates
    {
        /// <summary>
        /// The dictionary is stored by reference, so later changes the caller makes to it show
        /// through here.
        /// </summary>
        public TimestampedExchangeRates(Dictionary<CurrencyCode, decimal> rates, DateTime timestamp)
        {
            ExchangeRates = rates;
            Timestamp = timestamp;
        }

        public Dictionary<CurrencyCode, decimal> ExchangeRates { get; }
        public DateTime Timestamp { get; }

        public static TimestampedExchangeRates Current(Dictionary<CurrencyCode, decimal> rates) =>
            new TimestampedExchangeRates(rates, DateTime.UtcNow);

        public static TimestampedExchangeRates Default() =>
            new TimestampedExchangeRates(new Dictionary<CurrencyCode, decimal>(), DateTime.MinValue);
    }
}
