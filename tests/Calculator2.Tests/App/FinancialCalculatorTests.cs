/*
 * Checks the paid financial calculator. Each test first buys it through OpenBought and restarts,
 * then uses the rates panel, its display keys and the functions panel. Rates and payment choices
 * set in the panel are checked again after a restart.
 */
using Android.Runtime;
using Plugin.InAppBilling;
using Xunit;

namespace Calculator2.Tests.App
{
    public sealed class FinancialCalculatorTests : AppTest
    {
        private static readonly string Upgrade = ResourceTable.GetString("MessageViewGetMoreFeatures");

        [Fact]
        public void AsksForAnUpgradeUntilBoughtThenCalculatesAfterARestart()
        {
            OpenBought();

            Driver.Key("7+5=");
            // This calculator always shows two decimal places.
            Assert.Equal("12.00", Driver.Text("display_textView"));
        }

        [Fact]
        public void RatesPanelSetsTheRatesTheDisplayKeysApplyAndKeepsThem()
        {
            OpenBought();
            Driver.Tap("rates_button");
            Driver.Type("tax_edit_text", "15");
            Driver.Type("markup_edit_text", "25");
            Driver.Type("discount_edit_text", "5");
            Driver.Type("nominal_edit_text", "12");
            // 12.68 matches 12% compounded monthly: 1.01^12 − 1 ≈ 0.1268.
            Assert.Equal("12.68", Driver.Text("annual_equivalent_edit_text"));
            Driver.Row("payment_schedule_dropdown", 0);
            Driver.Row("payment_due_dropdown", 1);
            // Row 0 of the schedule, which reads Annually after the restart, compounds once a
            // year, so the annual equivalent equals the nominal 12.00.
            Assert.Equal("12.00", Driver.Text("annual_equivalent_edit_text"));
            Driver.Tap("rates_button");

            // Tax minus removes the tax from a gross amount by dividing: 115 / 1.15 = 100. Taking
            // 15% off would give 97.75 instead.
            foreach (var (amount, key, result) in new[]
            {
                ("100", "taxPlus_button", "115.00"), ("115", "taxMinus_button", "100.00"),
                ("100", "markup_button", "125.00"), ("100", "discount_button", "95.00")
            })
            {
                Driver.Tap("clear_button");
                Driver.Key(amount);
                Driver.Tap(key);
                Assert.Equal(result, Driver.Text("display_textView"));
            }
            // The rate line shows the last rate applied, the 5% discount.
            Assert.Equal("Discount = 5.00", Driver.Text("rateAmount_textView"));

            // The restart checks that the typed rates and both dropdown choices were saved to the
            // data folder.
            Restart();
            Driver.Tap("rates_button");
            Assert.Equal("15.00", Driver.Text("tax_edit_text"));
            Assert.Equal("Annually", Driver.Text("payment_schedule_dropdown"));
            Assert.Equal("Start of period (in advance)", Driver.Text("payment_due_dropdown"));
        }

        [Fact]
        public void FunctionsPanelComputesWithTheRates()
        {
            OpenBought();

            // This test sets no rates, so both results use the rates a fresh data folder starts
            // with.
            Driver.Tap("functions_button");
            Driver.Tap("future_value_of_investment_button");
            Driver.Key("1000");
            Driver.Tap("equals_button");
            Driver.Key("12=");
            Assert.Equal("1,051.16", Driver.Text("display_textView"));

            Driver.Tap("clear_button");
            Driver.Tap("functions_button");
            Driver.Tap("present_value_of_perpetuity_button");
            Driver.Key("100=");
            Assert.Equal("24,000.00", Driver.Text("display_textView"));
        }

        /// <summary>
        /// Opens the calculator behind the upgrade message, where keys do nothing, buys the product
        /// as only a test may, and restarts so the app picks the purchase up.
        /// </summary>
        private void OpenBought()
        {
            var close = ResourceTable.GetString("MessageViewClose");
            // While locked, the calculator shows the upgrade message on opening, and again on each
            // key, which leaves the display at 0.00.
            Driver.Drawer("NavigationItemFinancial");
            Assert.Contains(Upgrade, Driver.Screen());
            Driver.Dialog(close);
            Driver.Key("7");
            Assert.Contains(Upgrade, Driver.Screen());
            Assert.Equal("0.00", Driver.Text("display_textView"));
            Driver.Dialog(close);

            CrossInAppBilling.TestMarkPurchased("com.telvonia.calculator2_financial");
            // The app reopens its last calculator after a restart, so switching to Basic first
            // makes the later drawer tap a real switch into Financial.
            Driver.Drawer("NavigationItemBasic");
            Restart();
            Driver.Drawer("NavigationItemFinancial");

            Assert.DoesNotContain(Upgrade, Driver.Screen());
        }
    }
}
