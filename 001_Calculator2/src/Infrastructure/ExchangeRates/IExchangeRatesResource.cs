/*
 * Contract for asynchronously fetching a TimestampedExchangeRates value from some source.
 */
using System.Threading.Tasks;
using Calculator2.Domain.ExchangeRates;

namespace Calculator2.Infrastructure.ExchangeRates
{
    public interface IExchangeRatesResource
    {
        Task<TimestampedExchangeRates> GetAsync();
    }
}
