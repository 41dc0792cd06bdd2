using System;
using System.Linq;
using Android.Runtime;
using Calculator2.Domain;
using Plugin.InAppBilling;
using Xunit;

namespace Calculator2.Tests.App
{
    public sealed class AboutAndProductsTests : AppTest
    {
        [Fact]
        public void AboutShowsTheCopyrightSendsEachLinkAndTheEmailAndCloses()
        {
            Driver.Drawer("NavigationItemAbout");

            // The upper year comes from today's date, so the expected text changes with the
            // calendar year.
            Assert.Equal($"Copyright © 2012-{DateTime.Today.Year}", Driver.Text("aboutCopyrightTextView"));
            foreach (var button in new[] { "UserGuide", "ChangeHistory", "PrivacyPolicy", "GetItOnGooglePlay", "GetItOnWindows", "DownloadOnTheAppStore", "Email" })
            {
                Driver.Tap($"about{button}Button");
            }
            // The view is closed once with its close button and, after reopening, once with Back;
            // both must hide it.
            Driver.Tap("aboutCloseButton");
            Assert.False(Driver.IsVisible("aboutView"));
            Driver.Drawer("NavigationItemAbout");
            Driver.Back();
            Assert.False(Driver.IsVisible("aboutView"));
            Driver.Drawer("NavigationItemRateAndReview");
            Driver.Drawer("NavigationItemUserGuide");

            // The order follows the taps: six links, the e-mail button, then the two drawer items.
            // The e-mail intent carries no Data, so its entry is null.
            var links = new[]
            {
                Config.Urls["UserGuide"], ResourceTable.GetString("ChangeHistoryUrl"), Config.Urls["PrivacyPolicy"], Config.Urls["GetItOnGooglePlay"],
                Config.Urls["GetItOnWindows"], Config.Urls["DownloadOnTheAppStore"], null, ResourceTable.GetString("RateAndReviewUri"), Config.Urls["UserGuide"]
            };
            Assert.Equal(links, Driver.Intents.Select(intent => intent.Data?.ToString()));
            // Index 6 is the e-mail button's intent, the seventh tap.
            var email = Driver.Intents[6];
            Assert.Equal(("android.intent.action.SEND", "message/rfc822"), (email.Action, email.Type));
            Assert.Equal(new[] { ResourceTable.GetString("SupportEmailAddress") }, email.Extras["android.intent.extra.EMAIL"]);
            Assert.Equal(ResourceTable.GetString("SupportEmailSubject"), email.Extras["android.intent.extra.SUBJECT"]);
        }

        [Fact]
        public void ProductsShowEachProductABuyEndsUnpaidAndAMarkedPurchaseUnlocksItsCalculator()
        {
            Assert.False(Driver.IsVisible("progressIndicatorView"));
            Driver.Drawer("NavigationItemProducts");

            var screen = Driver.Screen();
            foreach (var product in new[] { "Premium", "Financial", "Currency" })
            {
                Assert.Contains($"productTitleTextView TextView {ResourceTable.GetString(product + "Title")}", screen);
                Assert.Contains($"productDescriptionTextView TextView {ResourceTable.GetString(product + "Description")}", screen);
            }
            // The price text is not checked, only that exactly three price lines appear, one per
            // product.
            Assert.Equal(3, screen.Split('\n').Count(line => line.Trim().StartsWith("productPriceTextView TextView ")));
            Assert.Contains("NavigationItemCurrency Currency [ic_lock]", screen);

            Driver.Tap("productPurchaseButton", 2);
            Assert.Contains($"dialog: {ResourceTable.GetString("ErrorMessageTitlePurchaseFailed")} | {ResourceTable.GetString("ErrorMessageUpdateFailed")}", Driver.Screen());
            Driver.Dialog(ResourceTable.GetString("MessageViewClose"));
            Driver.Tap("restorePurchasesButton");
            Assert.Contains("NavigationItemCurrency Currency [ic_lock]", Driver.Screen());
            Driver.Back();
            Assert.False(Driver.IsVisible("productsView"));

            Driver.Drawer("NavigationItemCurrency");
            Driver.Dialog(ResourceTable.GetString("MessageViewGetMoreFeatures"));
            // Only after the purchase is marked does a restore report the product as installed.
            CrossInAppBilling.TestMarkPurchased("com.telvonia.calculator2_currency");
            Driver.Tap("restorePurchasesButton");
            Assert.Contains($"productPurchaseButton Button {ResourceTable.GetString("PurchaseButtonInstalled")}", Driver.Screen());
            Driver.Tap("productsCloseButton");
            // Switching to Basic and back opens Currency afresh, now unlocked: no dialog appears,
            // and Financial stays locked.
            Driver.Drawer("NavigationItemBasic");
            Driver.Drawer("NavigationItemCurrency");

            screen = Driver.Screen();
            Assert.Contains("NavigationItemCurrency Currency [currency]", screen);
            Assert.Contains("NavigationItemFinancial Financial [ic_lock]", screen);
            Assert.DoesNotContain("dialog:", screen);
            Assert.True(Driver.IsVisible("progressIndicatorView"));
        }
    }
}
