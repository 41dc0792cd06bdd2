/*
 * Drives the basic calculator on a fresh data folder for each test, checking the display and
 * expression text after key presses, button taps, menu commands, popups and dialogs. Key sends
 * typed characters, the local Tap helper taps buttons by id in order, and MemoryRows reads the
 * memory entries back out of the Screen dump.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Android.Runtime;
using Xunit;

namespace Calculator2.Tests.App
{
    public sealed class BasicCalculatorTests : AppTest
    {
        [Fact]
        public void KeypadKeepsPrecedenceAndItsFunctionKeysDeleteAndClearWork()
        {
            // With precedence, 2 + 3 × 4 multiplies first, 3 × 4 = 12, then adds 2 to give 14, not
            // the 20 that left-to-right evaluation would give.
            Driver.Key("2+3");
            Tap("multiplyButton");
            Driver.Key("4=");
            Assert.Equal("14", Driver.Text("displayTextView"));

            // The percent key takes 10 as a percentage of the 50 before it, so the sum is 50 + 5 =
            // 55.
            Driver.Key("50+10");
            Tap("percentageButton", "equalsButton");
            Assert.Equal("55", Driver.Text("displayTextView"));
            Tap("negateButton");
            Assert.Equal("-55", Driver.Text("displayTextView"));

            // The square root is entered before its operand, so √, 9, = gives 3.
            Tap("clearButton", "squareRootButton", "number9Button", "equalsButton");
            Assert.Equal("3", Driver.Text("displayTextView"));

            Driver.Key("123");
            Tap("deleteButton");
            Assert.Equal("12", Driver.Text("displayTextView"));
            Tap("clearButton");
            Assert.Equal("0", Driver.Text("displayTextView"));
            Assert.Equal("", Driver.Text("expressionTextView"));
        }

        [Fact]
        public void MemoryPanelAddsSubtractsRecallsAndClears()
        {
            Driver.Key("5=");
            Assert.False(Driver.IsVisible("commandBar"));
            // The first tap opens the panel with its command bar, memory plus stores the shown 5,
            // and the second tap closes the panel and brings the keypad back.
            Tap("memoryButton");
            Driver.Menu("commandbar_memory_plus");
            Tap("memoryButton");
            Assert.True(Driver.IsVisible("number3Button"));
            Assert.False(Driver.IsVisible("memoryListView"));

            Driver.Key("3=");
            Tap("memoryButton");
            // Memory minus stores the display negated, so the 3 becomes a -3 row after the 5.
            Driver.Menu("commandbar_memory_minus");
            Assert.Equal(new[] { "5", "-3" }, MemoryRows());

            Driver.Row("memoryListView", 1);
            Assert.Equal("-3", Driver.Text("displayTextView"));
            Assert.False(Driver.IsVisible("memoryListView"));

            Tap("memoryButton");
            Driver.Menu("commandbar_memory_delete");
            Assert.Empty(MemoryRows());
            Tap("memoryButton");
            Assert.False(Driver.IsVisible("memoryListView"));
        }

        [Fact]
        public void CopiedValuePastesIntoScientific()
        {
            Driver.Key("12.5=");
            Driver.LongTap("displayTextView");
            Driver.Popup("displaytextview_contextmenu_copy");

            // The copied value survives the switch to another calculator.
            Driver.Drawer("NavigationItemScientific");
            Driver.LongTap("displayTextView");
            Driver.Popup("displaytextview_contextmenu_paste");

            Assert.Equal("12.5", Driver.Text("displayTextView"));
        }

        [Fact]
        public void DivideByZeroShowsItsMessageAndClearStartsAgain()
        {
            Driver.Key("7");
            Tap("divideButton");
            Driver.Key("0=");

            Assert.Contains(ResourceTable.GetString("ErrorMessageDivideByZero"), Driver.Screen());

            Driver.Dialog(ResourceTable.GetString("MessageViewClose"));
            // After the error, the display is cleared before a new sum gives a normal result
            // again.
            Tap("clearButton");
            Driver.Key("7+5=");
            Assert.Equal("12", Driver.Text("displayTextView"));
        }

        private void Tap(params string[] ids)
        {
            foreach (var id in ids)
            {
                Driver.Tap(id);
            }
        }

        /// <summary>The memory panel's rows are its only unnamed text views.</summary>
        private string[] MemoryRows() =>
            Regex.Matches(Driver.Screen(), @"^\s+- TextView (.+)$", RegexOptions.Multiline).Select(m => m.Groups[1].Value.Trim()).ToArray();
    }
}
