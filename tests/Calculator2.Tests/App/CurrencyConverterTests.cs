/*
 * Checks the paid currency converter: unlocking it through a test purchase, converting between
 * listed currencies, fetching rates from a local rates server on a fixed port, failing that fetch,
 * managing favourites, and the last-updated message. Each instance takes an exclusive lock file
 * before its Driver starts and releases it after AppTest.Dispose. This keeps runs on the same
 * machine from sharing the port. Expected amounts come from the bundled rates, where $1 buys €0.90
 * or £0.78.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Android.Runtime;
using Plugin.InAppBilling;
using Xunit;

namespace Calculator2.Tests.App
{
    public sealed class CurrencyConverterTests : AppTest
    {
        // The app's rates URL is a setting on this port, so the tests that need the port free or
        // serving hold a lock file that other test runs on this machine wait for.
        private const int RatesPort = 5180;
        /// <summary>
        /// A field initializer runs before the base constructor, so the lock is held before AppTest
        /// starts the app; LockPort blocks until it is free.
        /// </summary>
        private readonly FileStream _portLock = LockPort();

        [Fact]
        public void ConvertsAnAmountBetweenCurrenciesChosenFromTheList_AndSwaps()
        {
            Unlock();
            Driver.Tap("convertFromButton");
            Driver.Row("currenciesListView", "GBP");
            Driver.Tap("convertToButton");
            Driver.Row("currenciesListView", "JPY");

            Driver.Tap("sevenButton");
            Driver.Tap("eightButton");

            Assert.Equal(("British Pound Sterling", "Japanese Yen"), (Driver.Text("convertFromTextView"), Driver.Text("convertToTextView")));
            // £78 at the bundled rates becomes ¥15,000.00, and each side uses its own currency's
            // symbol and format.
            Assert.Equal(("£78", "¥15,000.00"), (Driver.Text("displayTextView"), Driver.Text("convertedDisplayTextView")));

            Driver.Tap("switchConversionButton");

            // The swap keeps the typed 78 but now reads it as yen, so ¥78 gives £0.41.
            Assert.Equal(("¥78", "£0.41"), (Driver.Text("displayTextView"), Driver.Text("convertedDisplayTextView")));

            Driver.Tap("convertToButton");
            Driver.Row("currenciesListView", "ISK");
            // Iceland's format shows the krona with a comma as its decimal separator.
            Assert.Equal("72,02 kr.", Driver.Text("convertedDisplayTextView"));
        }

        [Fact]
        public void UpdateRatesShowsProgressThenTheCompletedMessage_AndConvertsAtTheServersRates()
        {
            var rates = Path.Combine(Path.GetTempPath(), "calculator2-rates-" + Guid.NewGuid().ToString("N") + ".json");
            File.WriteAllText(rates, "{\"base\": \"USD\", \"rates\": {\"USD\": 1, \"EUR\": 0.5}}");
            // The server answers with the file's rates, so after the update $1 buys €0.50 instead
            // of the bundled €0.90.
            using var server = ExchangeRatesServer.Program.Start(RatesPort, rates);
            Unlock();
            Assert.Equal("€0.90", Driver.Text("convertedDisplayTextView"));

            // What shows right after the tap, before the answer comes back.
            var progress = (string) null;
            // The check is posted from inside Run, so it reads the progress views straight after
            // the tap, not after the update has finished.
            Driver.Run(() =>
            {
                Driver.Menu("updateRates");
                SynchronizationContext.Current.Post(_ => progress = Driver.IsVisible("progressIndicatorProgressBar") ? Driver.Text("progressIndicatorMessageTextView") : null, null);
            });
            // The server stamps its answer with the current second, so a slow machine may say a few seconds ago.
            var completed = new Regex("^(" + Regex.Escape(ResourceTable.GetString("ProgressIndicatorRatesUpToDate")) + "|"
                + Regex.Escape(ResourceTable.GetString("ProgressIndicatorLastUpdatedSecondsAgo")).Replace(@"\{0}", @"\d+") + ")$");
            // The Regex.Escape output writes the {0} placeholder as \{0}, so that text is swapped
            // for \d+ and any count of seconds matches.
            WaitFor(() => Driver.IsVisible("progressIndicatorMessageTextView") && !Driver.IsVisible("progressIndicatorProgressBar")
                && completed.IsMatch(Driver.Text("progressIndicatorMessageTextView")));

            Assert.Equal(ResourceTable.GetString("ProgressIndicatorUpdatingRates"), progress);
            Assert.Equal("€0.50", Driver.Text("convertedDisplayTextView"));

            // The fetched rates are kept for the next start.
            server.Stop();
            File.Delete(rates);
            // The server is stopped and its file deleted, so €0.50 after the restart can only come
            // from the app's stored rates.
            Restart();
            Assert.Equal("€0.50", Driver.Text("convertedDisplayTextView"));
        }

        [Fact]
        public void UpdateRatesWithTheServerStoppedShowsTheFailure_AndKeepsTheOldRates()
        {
            Unlock();

            // Nothing listens on the port in this test, so the fetch fails and the error dialog
            // comes up.
            Driver.Menu("updateRates");
            WaitFor(() => Driver.Screen().Contains(ResourceTable.GetString("ErrorMessageTitleUpdateFailed")));

            Assert.Contains(ResourceTable.GetString("ErrorMessageUpdateFailed"), Driver.Screen());
            Assert.False(Driver.IsVisible("progressIndicatorView"));
            Driver.Dialog(ResourceTable.GetString("MessageViewClose"));
            // The failed update leaves the bundled rate in place.
            Assert.Equal("€0.90", Driver.Text("convertedDisplayTextView"));
        }

        [Fact]
        public void FavouritesAreAdded_Selected_SwipedAway_AndAllDeleted()
        {
            Unlock();
            Assert.False(Driver.IsVisible("commandBar"));
            Driver.Tap("favouritesButton");
            Driver.Menu("commandbar_favourites_add");
            Driver.Tap("convertToButton");
            Driver.Row("currenciesListView", "GBP");
            Driver.Tap("favouritesButton");
            Driver.Menu("commandbar_favourites_add");

            // Each favourite shows two lines, its currency pair and its rate, and they are listed
            // in the order they were added.
            Assert.Equal(new[] { "USD → EUR", "$1 = €0.9000", "USD → GBP", "$1 = £0.7800" }, Favourites());

            Driver.Row("favouriteCurrencyConversionsListView", 0);
            Assert.Equal("Euro", Driver.Text("convertToTextView"));

            // Swiping row 0 removes the USD → EUR favourite and leaves USD → GBP.
            Driver.Swipe("favouriteCurrencyConversionsListView", 0);
            Assert.Equal(new[] { "USD → GBP", "$1 = £0.7800" }, Favourites());

            Driver.Menu("commandbar_favourites_add");
            // Remove clears every favourite, including the one added just before it.
            Driver.Menu("commandbar_favourites_remove");
            Assert.Empty(Favourites());
        }

        [Fact]
        public void SwitchingToTheConverterTellsWhenTheRatesWereLastUpdated()
        {
            Assert.False(Driver.IsVisible("progressIndicatorView"));

            Driver.Drawer("NavigationItemCurrency");

            // The rates bundled with the app are from 1 January 2024.
            var days = Math.Floor((DateTime.UtcNow - new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalDays);
            // string.Format fills the placeholder with the whole number of days counted by
            // Math.Floor, and that text must match exactly.
            Assert.Equal(string.Format(ResourceTable.GetString("ProgressIndicatorLastUpdatedDaysAgo"), days), Driver.Text("progressIndicatorMessageTextView"));
        }

        public override void Dispose()
        {
            // The app is stopped and its folder deleted before the port lock is released.
            base.Dispose();
            _portLock.Dispose();
        }

        /// <summary>The converter is paid: it asks for the upgrade first; the purchase is then picked up by the products page's restore.</summary>
        private void Unlock()
        {
            Driver.Drawer("NavigationItemCurrency");
            Assert.Contains(ResourceTable.GetString("MessageViewGetMoreFeatures"), Driver.Screen());
            Driver.Dialog(ResourceTable.GetString("MessageViewGetMoreFeatures"));
            CrossInAppBilling.TestMarkPurchased("com.telvonia.calculator2_currency");
            Driver.Tap("restorePurchasesButton");
            Driver.Tap("productsCloseButton");
        }

        private string[] Favourites()
        {
            // Each favourite row line in the dump contains its item id and "TextView", and the
            // text after "TextView" is the shown value.
            var lines = Driver.Screen().Split('\n');
            return Array.ConvertAll(Array.FindAll(lines, l => l.Contains("favourite_currency_conversion_list_item_") && l.Contains("TextView")),
                l => l.Substring(l.IndexOf("TextView", StringComparison.Ordinal) + "TextView".Length).Trim());
        }

        /// <summary>Rates come back on the thread pool: asks again, a bounded number of times, each after the Driver settles.</summary>
        private void WaitFor(Func<bool> condition)
        {
            // The loop has an empty body because evaluating the condition is the polling step,
            // with at most 50 tries before the final assertion.
            for (var i = 0; i < 50 && !condition(); i++)
            {
            }
            Assert.True(condition());
        }

        private static FileStream LockPort()
        {
            var path = Path.Combine(Path.GetTempPath(), $"calculator2-port-{RatesPort}.lock");
            // The lock is retried every 100 ms. After two minutes the exception filter stops
            // matching, so the IOException escapes and fails the test's construction.
            for (var start = DateTime.UtcNow; ; Thread.Sleep(100))
            {
                try
                {
                    // FileShare.None makes the open fail while any other run holds the file.
                    return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException) when (DateTime.UtcNow - start < TimeSpan.FromMinutes(2))
                {
                }
            }
        }
    }
}
