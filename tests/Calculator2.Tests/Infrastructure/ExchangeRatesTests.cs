/*
 * Tests loading, saving and fetching of exchange rates. The data store reads the cache first,
 * falls back to the bundled rates, and returns empty rates when neither can be read. The HTTP
 * client is tested against a local server program. MemoryFileStore keeps files in a dictionary so
 * each test can seed, corrupt or omit them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Calculator2.Domain.Currencies;
using Calculator2.Domain.ExchangeRates;
using Calculator2.Infrastructure;
using Calculator2.Shared.Infrastructure;
using Calculator2.Shared.Infrastructure.ExchangeRates;
using Xunit;

namespace Calculator2.Tests.Infrastructure
{
    public class ExchangeRatesTests
    {
        private class MemoryFileStore : IFileStore
        {
            public readonly Dictionary<string, string> Files = new Dictionary<string, string>();

            /// <summary>
            /// A missing file makes the dictionary lookup throw inside Task.Run, so the read
            /// returns a faulted task.
            /// </summary>
            public Task<string> ReadAsync(string filename) => Task.Run(() => Files[filename]);

            public Task WriteAsync(string content, string filename) => Task.Run(() => Files[filename] = content);
        }

        /// <summary>
        /// A new data store over the same two file stores reads what an earlier one saved.
        /// </summary>
        private static ExchangeRatesDataStore DataStore(MemoryFileStore bundled, MemoryFileStore cache) =>
            new ExchangeRatesDataStore(new BundledExchangeRatesLoader(bundled), new ExchangeRatesCache(cache));

        [Fact]
        public async Task LoadsTheBundledRatesUntilAnUpdateIsSaved_ThenTheCache()
        {
            var bundled = new MemoryFileStore();
            // The timestamp is in Unix seconds and must come back as a UTC DateTime.
            bundled.Files["ExchangeRates.json"] = "{\"timestamp\": 1704067200, \"base\": \"USD\", \"rates\": {\"USD\": 1, \"EUR\": 0.9}}";
            var cache = new MemoryFileStore();
            var dataStore = DataStore(bundled, cache);

            var first = await dataStore.LoadAsync();
            Assert.Equal(0.9m, first.ExchangeRates[CurrencyCode.EUR]);
            Assert.Equal(new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc), first.Timestamp);

            var update = new DateTime(2025, 6, 1, 12, 30, 0, DateTimeKind.Utc);
            await dataStore.SaveAsync(new TimestampedExchangeRates(new Dictionary<CurrencyCode, decimal> { [CurrencyCode.USD] = 1, [CurrencyCode.EUR] = 0.92m }, update));
            // Once an update is saved to the cache, a fresh data store prefers it over the bundled
            // file.
            var next = await DataStore(bundled, cache).LoadAsync();
            Assert.Equal(0.92m, next.ExchangeRates[CurrencyCode.EUR]);
            Assert.Equal(update, next.Timestamp);
        }

        [Fact]
        public async Task FallsBackPastAnUnreadableCache_AndLoadsEmptyRatesWhenNothingCanBeRead()
        {
            var bundled = new MemoryFileStore();
            bundled.Files["ExchangeRates.json"] = "{\"timestamp\": 1704067200, \"rates\": {\"EUR\": 0.9}}";
            var cache = new MemoryFileStore();
            // Unparseable cache text is skipped and the bundled rates are used; the bundled JSON
            // here also has no base field.
            cache.Files["ExchangeRates.json"] = "{ truncated";

            Assert.Equal(0.9m, (await DataStore(bundled, cache).LoadAsync()).ExchangeRates[CurrencyCode.EUR]);

            // With neither file present the store gives empty rates and DateTime.MinValue rather
            // than failing.
            var nothing = await DataStore(new MemoryFileStore(), new MemoryFileStore()).LoadAsync();
            Assert.Empty(nothing.ExchangeRates);
            Assert.Equal(DateTime.MinValue, nothing.Timestamp);
        }

        [Fact]
        public async Task ClientReadsTheStandInServersRates_AndFailsWithoutAnAppId()
        {
            // Binding to port 0 lets the OS choose a free port; stopping the listener frees that
            // port for the server.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint) probe.LocalEndpoint).Port;
            probe.Stop();
            using var server = ExchangeRatesServer.Program.Start(port, Path.Combine(AppContext.BaseDirectory, "rates.json"));
            var baseUrl = $"http://127.0.0.1:{port}/";

            var rates = await new OpenExchangeRatesClient(baseUrl, "test", 5).GetLatestAsync();

            Assert.Equal(1m, rates.ExchangeRates[CurrencyCode.USD]);
            Assert.True(rates.ExchangeRates[CurrencyCode.EUR] > 0);
            // There is one rate per CurrencyCode value, and the timestamp is in UTC within a
            // minute of now.
            Assert.Equal(Enum.GetValues(typeof(CurrencyCode)).Length, rates.ExchangeRates.Count);
            Assert.Equal(DateTimeKind.Utc, rates.Timestamp.Kind);
            Assert.InRange(DateTime.UtcNow - rates.Timestamp, TimeSpan.FromMinutes(-1), TimeSpan.FromMinutes(1));
            // An empty app id makes the request fail with ApiConnectionFailureException.
            await Assert.ThrowsAsync<ApiConnectionFailureException>(() => new OpenExchangeRatesClient(baseUrl, "", 5).GetLatestAsync());
        }
    }
}
