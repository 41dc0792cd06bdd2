using System;
using System.Threading.Tasks;
using Calculator2.Domain.ExchangeRates;
using Calculator2.Infrastructure;

namespace Calculator2.Shared.Infrastructure.ExchangeRates
{
    /// <summary>
    /// Loads the cached rates, else the rates bundled with the app, else empty rates; loading never
    /// fails. Saving writes the cache.
    /// </summary>
    public class ExchangeRatesDataStore : IDataStore<TimestampedExchangeRates>
    {
        private readonly BundledExchangeRatesLoader _bundledExchangeRatesLoader;
        private readonly ExchangeRatesCache _exchangeRatesCache;

        public ExchangeRatesDataStore(BundledExchangeRatesLoader bundledExchangeRatesLoader, ExchangeRatesCache exchangeRatesCache)
        {
            _bundledExchangeRatesLoader = bundledExchangeRatesLoader;
            _exchangeRatesCache = exchangeRatesCache;
        }

        public async Task<TimestampedExchangeRates> LoadAsync() =>
            await TryLoadAsync(_exchangeRatesCache.LoadAsync)
            ?? await TryLoadAsync(_bundledExchangeRatesLoader.LoadAsync)
            ?? TimestampedExchangeRates.Default();

        /// <summary>
        /// A failed write is dropped: the rates stay in the app state, and the next start loads
        /// the older file.
        /// </summary>
        public async Task SaveAsync(TimestampedExchangeRates content)
        {
            try
            {
                await _exchangeRatesCache.SaveAsync(content);
            }
            catch (Exception)
            {
            }
        }

        private static async Task<TimestampedExchangeRates> TryLoadAsync(Func<Task<TimestampedExchangeRates>> load)
        {
            try
            {
                return await load();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// The first-run rates shipped with the app; read-only.
    /// </summary>
    public class BundledExchangeRatesLoader
    {
        private const string Filename = "ExchangeRates.json";

        private readonly IFileStore _fileStore;

        public BundledExchangeRatesLoader(IFileStore fileStore)
        {
            _fileStore = fileStore;
        }

        public async Task<TimestampedExchangeRates> LoadAsync() =>
            ExchangeRatesJson.Parse(await _fileStore.ReadAsync(Filename));
    }

    /// <summary>
    /// The last rates fetched, kept in one file that each save overwrites.
    /// </summary>
    public class ExchangeRatesCache
    {
        private const string Filename = "ExchangeRates.json";

        private readonly IFileStore _fileStore;

        public ExchangeRatesCache(IFileStore fileStore)
        {
            _fileStore = fileStore;
        }

        public async Task<TimestampedExchangeRates> LoadAsync() =>
            ExchangeRatesJson.Parse(await _fileStore.ReadAsync(Filename));

        public Task SaveAsync(TimestampedExchangeRates exchangeRates) =>
            _fileStore.WriteAsync(ExchangeRatesJson.Serialize(exchangeRates), Filename);
    }
}
