/*
 * Drives the running app through its settings page and checks that number settings reach both the
 * example texts on that page and the calculator display. Theme buttons stay disabled until a
 * purchase. The first test works on the scientific calculator. The second works on the financial
 * calculator, after a licence is marked purchased and restored through the products page. Each
 * check depends on the settings left by earlier taps, so the order of taps matters.
 */
using System;
using Android.Runtime;
using Plugin.InAppBilling;
using Xunit;

namespace Calculator2.Tests.App
{
    public sealed class SettingsTests : AppTest
    {
        [Fact]
        public void NumberSettingsChangeTheDisplayAndTheirExamplesWhileThemesStayLocked()
        {
            Driver.Drawer("NavigationItemScientific");
            Driver.Drawer("NavigationItemSettings");

            // Themes are locked before any purchase, so tapping the dark theme button throws
            // instead of changing anything.
            Assert.Throws<InvalidOperationException>(() => Driver.Tap("themeDarkButton"));
            Driver.Tap("operatorPrecedenceButton");
            Driver.Tap("digitGroupingButton");
            Driver.Tap("numberFormatFixedPointButton");
            // The two decreases leave two decimal places, as the fixed-point example 12345.68
            // shows.
            Driver.Tap("decreaseDecimalPlacesButton");
            Driver.Tap("decreaseDecimalPlacesButton");
            // This tap turns trailing-zero removal off, which is why the display below keeps
            // 2997.00; the tap on it further down turns removal back on.
            Driver.Tap("removeTrailingZerosButton");

            Assert.Equal(Example("1 + 2 × 3 = 9"), Driver.Text("operatorPrecedenceExampleTextView"));
            Assert.Equal(Example("1234567.89"), Driver.Text("generalNumberFormatExampleTextView"));
            Assert.Equal(Example("12345.68"), Driver.Text("scientificNumberFormatExampleTextView"));
            Driver.Tap("settingsCloseButton");
            // With precedence off the keys work left to right: (1000 − 1) × 3 = 2997.
            Driver.Key("1000-1*3=");
            Assert.Equal("2997.00", Driver.Text("displayTextView"));

            Driver.Drawer("NavigationItemSettings");
            Driver.Tap("removeTrailingZerosButton");
            Driver.Tap("numberFormatScientificButton");
            Assert.Equal(Example("1.23E+004"), Driver.Text("scientificNumberFormatExampleTextView"));
            Driver.Back();

            Assert.False(Driver.IsVisible("settingsView"));
            // 2997 in scientific form with two places rounds to 3.00E+003, and trailing-zero
            // removal trims it to 3E+003.
            Assert.Equal("3E+003", Driver.Text("displayTextView"));

            // A value kept in memory is shown again in the format chosen after it.
            Driver.Tap("memoryButton");
            Driver.Menu("commandbar_memory_plus");
            Driver.Drawer("NavigationItemSettings");
            Driver.Tap("numberFormatFixedPointButton");
            Driver.Back();
            // Memory plus stored 2997; in fixed point with zeros removed the memory list shows it
            // as 2997.
            Assert.Contains("- TextView 2997\n", Driver.Screen());
        }

        [Fact]
        public void FinancialSettingsChangeTheFinancialDisplayAndExampleAndAPurchaseUnlocksThemes()
        {
            Driver.Drawer("NavigationItemFinancial");
            Assert.Contains(ResourceTable.GetString("MessageViewGetMoreFeatures"), Driver.Screen());
            Driver.Dialog(ResourceTable.GetString("MessageViewClose"));
            // Marks the financial product as bought in the billing test double; restoring
            // purchases below is what lets the app see it.
            CrossInAppBilling.TestMarkPurchased("com.telvonia.calculator2_financial");
            Driver.Drawer("NavigationItemProducts");
            Driver.Tap("restorePurchasesButton");
            Driver.Tap("productsCloseButton");

            Driver.Drawer("NavigationItemSettings");
            Driver.Tap("themeDarkButton");
            Assert.True(Driver.IsVisible("themeChangeMessageTextView"));
            // Three increases give the five financial places the example shows.
            for (var i = 0; i < 3; i++)
            {
                Driver.Tap("increaseFinancialDecimalPlacesButton");
            }
            Assert.Equal(Example("12,345.67890"), Driver.Text("financialNumberFormatExampleTextView"));
            Driver.Tap("settingsCloseButton");
            Driver.Key("1/8=");
            // 1 / 8 = 0.125, padded to five places.
            Assert.Equal("0.12500", Driver.Text("display_textView"));

            Driver.Drawer("NavigationItemSettings");
            Driver.Tap("financialRemoveTrailingZerosButton");
            Assert.Equal(Example("12,345.6789"), Driver.Text("financialNumberFormatExampleTextView"));
            Driver.Back();

            Assert.Equal("0.125", Driver.Text("display_textView"));
        }

        /// <summary>
        /// Wraps a number in the localized example text, so expectations match the page whatever
        /// the resource wording.
        /// </summary>
        private static string Example(string number) => string.Format(ResourceTable.GetString("DescriptionExample"), number);
    }
}
