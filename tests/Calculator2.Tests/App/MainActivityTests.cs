using System;
using System.IO;
using Android.Runtime;
using AndroidHost;
using Xunit;

namespace Calculator2.Tests.App
{
    /// <summary>
    /// Issue 5's jobs, through MainActivity on the device host; each test starts the app on its own
    /// data folder, as a first run.
    /// </summary>
    public sealed class MainActivityTests : IDisposable
    {
        private readonly string _data = Path.Combine(Path.GetTempPath(), "calculator2-app-" + Guid.NewGuid().ToString("N"));
        private readonly Driver _driver;

        public MainActivityTests()
        {
            _driver = new Driver(_data);
        }

        public void Dispose()
        {
            _driver.Dispose();
            Directory.Delete(_data, true);
        }

        [Fact]
        public void OpensOnTheDefaultCalculatorWithItsTitle()
        {
            Assert.Equal(ResourceTable.GetString("CalculatorShortNameBasic"), _driver.Title);
            Assert.Equal("0", _driver.Text("displayTextView"));
        }

        [Fact]
        public void DrawerReachesEachCalculatorAndThePaidOnesAskForAnUpgrade()
        {
            var upgrade = ResourceTable.GetString("MessageViewGetMoreFeatures");
            foreach (var (item, title, paid) in new[]
            {
                ("Scientific", "CalculatorShortNameScientific", false), ("Programmer", "CalculatorShortNameProgrammer", false),
                ("Financial", "CalculatorShortNameFinancial", true), ("Currency", "ConverterShortNameCurrency", true),
                ("Units", "ConverterShortNameUnits", false), ("Basic", "CalculatorShortNameBasic", false)
            })
            {
                _driver.Drawer("NavigationItem" + item);

                Assert.Equal(ResourceTable.GetString(title), _driver.Title);
                Assert.Equal(paid, _driver.Screen().Contains(upgrade));
                if (paid)
                {
                    _driver.Dialog(ResourceTable.GetString("MessageViewClose"));
                }
            }
        }

        [Fact]
        public void BackReturnsToThePreviousCalculator()
        {
            _driver.Drawer("NavigationItemScientific");

            _driver.Back();

            Assert.Equal(ResourceTable.GetString("CalculatorShortNameBasic"), _driver.Title);
        }

        [Theory]
        [InlineData("Basic")]
        [InlineData("Scientific")]
        public void SevenPlusFiveTappedMakesTwelve(string calculator)
        {
            _driver.Drawer("NavigationItem" + calculator);

            foreach (var key in new[] { "number7Button", "addButton", "number5Button", "equalsButton" })
            {
                _driver.Tap(key);
            }

            Assert.Equal("12", _driver.Text("displayTextView"));
        }

        [Theory]
        [InlineData("Basic")]
        [InlineData("Scientific")]
        public void SevenPlusFiveTypedMakesTwelve(string calculator)
        {
            _driver.Drawer("NavigationItem" + calculator);

            _driver.Key("7+5=");

            Assert.Equal("12", _driver.Text("displayTextView"));
        }
    }
}
