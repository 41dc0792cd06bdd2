using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Calculator2.Domain.Currencies;
using Calculator2.Domain.ExchangeRates;
using Calculator2.Infrastructure;
using Newtonsoft.Json.Linq;

namespace Calculator2.Shared.Infrastructure.ExchangeRates
{
    /// <summary>
    /// Fetches the latest rates from an Open Exchange Rates style API: GET
    /// {baseUrl}/latest.json?app_id={appId}, answered by
    /// {"timestamp": unix seconds, "base": "USD", "rates": {"EUR": 0.92, ...}}.
    /// </summary>
    public class OpenExchangeRatesClient
    {
        private readonly HttpClient _httpClient;
        private readonly string _latestUrl;

        public OpenExchangeRatesClient(string baseUrl, string appId, double requestTimeoutInSeconds)
        {
            _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(requestTimeoutInSeconds) };
            _latestUrl = $"{baseUrl.TrimEnd('/')}/latest.json?app_id={Uri.EscapeDataString(appId)}";
        }

        /// <summary>
        /// An unreachable server, a timeout or an error status all fail with
        /// ApiConnectionFailureException.
        /// </summary>
        public async Task<TimestampedExchangeRates> GetLatestAsync()
        {
            string json;
            try
            {
                using (var response = await _httpClient.GetAsync(_latestUrl).ConfigureAwait(false))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new ApiConnectionFailureException();
                    }

                    json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                }
            }
            catch (Exception exception) when (exception is HttpRequestException || exception is TaskCanceledException)
            {
                throw new ApiConnectionFailureException();
            }

            return ExchangeRatesJson.Parse(json);
        }
    }

    /// <summary>
    /// The one JSON shape used by the API, the bundled file and the cache. Codes outside
    /// CurrencyCode are dropped; the unix timestamp is read as UTC.
    /// </summary>
    internal static class ExchangeRatesJson
    {
        public static TimestampedExchangeRates Parse(string json)
        {
            var root = JObject.Parse(json);
            var rates = new Dictionary<CurrencyCode, decimal>();
            foreach (var rate in (JObject) root["rates"])
            {
                if (Enum.TryParse(rate.Key, out CurrencyCode code) && code.ToString() == rate.Key)
                {
                    rates[code] = rate.Value.Value<decimal>();
                }
            }

            var timestamp = DateTimeOffset.FromUnixTimeSeconds(root.Value<long>("timestamp")).UtcDateTime;
            return new TimestampedExchangeRates(rates, timestamp);
        }

        public static string Serialize(TimestampedExchangeRates exchangeRates)
        {
            var rates = new JObject();
            foreach (var rate in exchangeRates.ExchangeRates)
            {
                rates[rate.Key.ToString()] = rate.Value;
            }

            var timestamp = new DateTimeOffset(DateTime.SpecifyKind(exchangeRates.Timestamp, DateTimeKind.Utc)).ToUnixTimeSeconds();
            return new JObject { ["timestamp"] = timestamp, ["rates"] = rates }.ToString();
        }
    }
}
