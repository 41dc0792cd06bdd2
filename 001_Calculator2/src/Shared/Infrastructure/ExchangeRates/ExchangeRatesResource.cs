using System.Threading.Tasks;
using Calculator2.Domain.ExchangeRates;
using Calculator2.Infrastructure.ExchangeRates;

namespace Calculator2.Shared.Infrastructure.ExchangeRates
{
    /// <summary>
    /// Each call asks the client for the latest rates; failures reach the caller.
    /// </summary>
    public class ExchangeRatesResource : IExchangeRatesResource
    {
        private readonly OpenExchangeRatesClient _client;

        public ExchangeRatesResource(OpenExchangeRatesClient client)
        {
            _client = client;
        }

        public Task<TimestampedExchangeRates> GetAsync() => _client.GetLatestAsync();
    }
}
