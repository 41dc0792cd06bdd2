/*
 * Checks the history list: picking, swiping and deleting entries, closing the list by its button
 * or by back, and the upgrade message that guards the history of a locked calculator until a
 * restore picks up the test purchase.
 */
using Android.Runtime;
using Plugin.InAppBilling;
using Xunit;

namespace Calculator2.Tests.App
{
    public sealed class HistoryTests : AppTest
    {
        [Fact]
        public void HistoryListsPastCalculationsToPickSwipeAwayOrDeleteAndCloses()
        {
            Driver.Key("7+5=");
            Driver.Key("9-2=");
            // "1+" leaves a sum pending, so a picked result fills its second operand.
            Driver.Key("1+");

            Driver.Menu("historyList");
            Assert.Contains("9 - 2 = 7", Driver.Screen());
            // Picking an entry puts its result, 12, into the display and into the pending
            // expression, which becomes "1 + 12", and closes the list.
            Driver.Row("historyListView", "7 + 5 = 12");

            Assert.False(Driver.IsVisible("historyView"));
            Assert.Equal("12", Driver.Text("displayTextView"));
            Assert.Equal("1 + 12", Driver.Text("expressionTextView"));

            Driver.Menu("historyList");
            // Row 0 holds the newest entry, 9 - 2 = 7, so the swipe removes that one.
            Driver.Swipe("historyListView", 0);
            Assert.DoesNotContain("9 - 2 = 7", Driver.Screen());
            Assert.Contains("7 + 5 = 12", Driver.Screen());
            Driver.Tap("deleteHistoryButton");
            Assert.DoesNotContain("7 + 5 = 12", Driver.Screen());
            Driver.Tap("historyCloseButton");
            Assert.False(Driver.IsVisible("historyView"));

            Driver.Menu("historyList");
            // Back closes only the list and leaves the basic calculator open.
            Driver.Back();
            Assert.False(Driver.IsVisible("historyView"));
            Assert.Equal(ResourceTable.GetString("CalculatorShortNameBasic"), Driver.Title);
        }

        [Fact]
        public void HistoryOfALockedCalculatorShowsTheUpgradeMessageUntilItIsBought()
        {
            var upgrade = ResourceTable.GetString("MessageViewGetMoreFeatures");
            Driver.Drawer("NavigationItemFinancial");
            Driver.Dialog(ResourceTable.GetString("MessageViewClose"));

            Driver.Menu("historyList");

            Assert.Contains(upgrade, Driver.Screen());
            Assert.False(Driver.IsVisible("historyView"));
            Driver.Dialog(ResourceTable.GetString("MessageViewClose"));

            CrossInAppBilling.TestMarkPurchased("com.telvonia.calculator2_financial");
            Driver.Drawer("NavigationItemProducts");
            // The restore unlocks the history without a restart.
            Driver.Tap("restorePurchasesButton");
            Driver.Tap("productsCloseButton");
            Driver.Menu("historyList");

            Assert.DoesNotContain(upgrade, Driver.Screen());
            Assert.True(Driver.IsVisible("historyView"));
        }
    }
}
