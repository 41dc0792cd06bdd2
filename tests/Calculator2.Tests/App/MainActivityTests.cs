/*
 * Checks MainActivity: the starting calculator, drawer navigation with the upgrade message on paid
 * items, back navigation surviving a configuration change, and keys reaching the calculator by
 * tap, by typed character, and by Del and Escape key codes.
 */
using Android.Runtime;
using Android.Views;
using Xunit;

namespace Calculator2.Tests.App
{
    public sealed class MainActivityTests : AppTest
    {
        [Fact]
        public void OpensOnTheDefaultCalculatorWithItsTitle()
        {
            Assert.Equal(ResourceTable.GetString("CalculatorShortNameBasic"), Driver.Title);
            Assert.Equal("0", Driver.Text("displayTextView"));
        }

        [Fact]
        public void DrawerReachesEachCalculatorAndThePaidOnesAskForAnUpgrade()
        {
            var upgrade = ResourceTable.GetString("MessageViewGetMoreFeatures");
            // The list ends on Basic, so the test leaves the app where it started.
            foreach (var (item, title, paid) in new[]
            {
                ("Scientific", "CalculatorShortNameScientific", false), ("Programmer", "CalculatorShortNameProgrammer", false),
                ("Financial", "CalculatorShortNameFinancial", true), ("Currency", "ConverterShortNameCurrency", true),
                ("Units", "ConverterShortNameUnits", false), ("Basic", "CalculatorShortNameBasic", false)
            })
            {
                Driver.Drawer("NavigationItem" + item);

                Assert.Equal(ResourceTable.GetString(title), Driver.Title);
                // The upgrade message appears only for the paid items, and each one is dismissed
                // before the next drawer tap.
                Assert.Equal(paid, Driver.Screen().Contains(upgrade));
                if (paid)
                {
                    Driver.Dialog(ResourceTable.GetString("MessageViewClose"));
                }
            }
        }

        [Fact]
        public void BackReturnsToThePreviousCalculator()
        {
            Driver.Drawer("NavigationItemScientific");

            Driver.Back();

            Assert.Equal(ResourceTable.GetString("CalculatorShortNameBasic"), Driver.Title);

            // Turning the device keeps the calculator that back returned to.
            Driver.Run(() => Driver.Activity.OnConfigurationChanged(new Android.Content.Res.Configuration()));
            // The constants button belongs only to the scientific calculator, so its absence shows
            // Basic is still shown after the configuration change.
            Assert.False(Driver.IsVisible("constantsButton"));
        }

        [Theory]
        [InlineData("Basic")]
        [InlineData("Scientific")]
        public void SevenPlusFiveTappedMakesTwelve(string calculator)
        {
            Driver.Drawer("NavigationItem" + calculator);

            // The tapped and typed tests enter the same sum, so a difference between them points
            // to the input path.
            foreach (var key in new[] { "number7Button", "addButton", "number5Button", "equalsButton" })
            {
                Driver.Tap(key);
            }

            Assert.Equal("12", Driver.Text("displayTextView"));
        }

        [Theory]
        [InlineData("Basic")]
        [InlineData("Scientific")]
        public void SevenPlusFiveTypedMakesTwelve(string calculator)
        {
            Driver.Drawer("NavigationItem" + calculator);

            Driver.Key("7+5=");

            Assert.Equal("12", Driver.Text("displayTextView"));
        }

        [Fact]
        public void AnUnmappedKeyShowsTheShortcutsHelpAndBackspaceAndEscapeKeysReachTheCalculator()
        {
            // "x" has no mapping, so the shortcuts help opens. Choosing Negate there negates the
            // 9, so the later "+1=" gives -9 + 1 = -8.
            Driver.Key("9x");
            Driver.Dialog("Negate");
            Driver.Key("+1=");

            Assert.Equal("-8", Driver.Text("displayTextView"));

            Driver.Key("45");
            // Del removes the 5 from 45, and the typed 7 then gives 47.
            Driver.Press(Keycode.Del);
            Driver.Key("7");

            Assert.Equal("47", Driver.Text("displayTextView"));

            // Escape clears the display back to 0.
            Driver.Press(Keycode.Escape);

            Assert.Equal("0", Driver.Text("displayTextView"));
        }
    }
}
