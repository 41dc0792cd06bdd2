/*
 * Fills the memory panels of the scientific, programmer and financial calculators through the
 * command bar. The tests sort, swipe, recall and clear the values, then recall a statistic worked
 * out over them. MemoryRows reads the list's text rows that follow the memoryRecyclerView line in
 * the Screen dump.
 */
using System;
using System.Linq;
using Android.Runtime;
using Plugin.InAppBilling;
using Xunit;

namespace Calculator2.Tests.App
{
    public sealed class MemoryAndStatisticsTests : AppTest
    {
        [Fact]
        public void CommandBarFillsTheMemoryListWhichSortsRecallsSwipesAndClearsAndItsStatisticsRecall()
        {
            Driver.Drawer("NavigationItemScientific");
            Assert.False(Driver.IsVisible("commandBar"));
            Driver.Tap("memoryButton");
            // Memory minus stores the display negated, so the three commands store 5, -3 and 10.
            foreach (var (number, command) in new[] { ("5", "commandbar_memory_plus"), ("3", "commandbar_memory_minus"), ("10", "commandbar_memory_plus") })
            {
                Driver.Tap("clearButton");
                Driver.Key(number);
                Driver.Menu(command);
            }
            Assert.Equal(new[] { "5", "-3", "10" }, MemoryRows());

            // The first sort orders ascending and the second descending.
            Driver.Menu("commandbar_memory_sort");
            Assert.Equal(new[] { "-3", "5", "10" }, MemoryRows());
            Driver.Menu("commandbar_memory_sort");
            Assert.Equal(new[] { "10", "5", "-3" }, MemoryRows());
            // Row 0 is now 10, so the swipe removes it.
            Driver.Swipe("memoryRecyclerView", 0);
            Assert.Equal(new[] { "5", "-3" }, MemoryRows());

            Driver.Tap("clearButton");
            Driver.Row("memoryRecyclerView", 1);
            Assert.Equal("-3", Driver.Text("displayTextView"));
            Assert.False(Driver.IsVisible("memoryRecyclerView"));

            Driver.Tap("clearButton");
            Driver.Tap("memoryButton");
            Driver.TapText(ResourceTable.GetString("MemoryViewStatisticsHeader"));
            Driver.TapText("Arithmetic Mean");
            // The mean is worked out over the remaining values: (5 + -3) / 2 = 1.
            Assert.Equal("1", Driver.Text("displayTextView"));

            Driver.Tap("memoryButton");
            Driver.TapText(ResourceTable.GetString("MemoryViewValuesHeader"));
            Driver.Menu("commandbar_memory_delete");
            Assert.Empty(MemoryRows());
        }

        [Theory]
        [InlineData("Programmer", "memoryButton", "clearButton", "decimalDisplayTextView", "Sum", "10")]
        [InlineData("Financial", "memory_button", "clear_button", "display_textView", "Net Present Value", "9.54")]
        public void EachCalculatorsMemoryPanelTakesValuesAndRecallsAStatistic(string calculator, string memory, string clear, string display, string statistic, string value)
        {
            Driver.Drawer("NavigationItem" + calculator);
            // This is the same purchase and restart as FinancialCalculatorTests.OpenBought: Basic
            // is chosen before the restart so the drawer opens Financial again afterwards.
            if (calculator == "Financial")
            {
                Driver.Dialog(ResourceTable.GetString("MessageViewClose"));
                CrossInAppBilling.TestMarkPurchased("com.telvonia.calculator2_financial");
                Driver.Drawer("NavigationItemBasic");
                Restart();
                Driver.Drawer("NavigationItemFinancial");
            }
            Assert.False(Driver.IsVisible("commandBar"));
            Driver.Tap(memory);
            // The values stored are -100 and 110. In the programmer row their Sum is 10.
            Driver.Key("100");
            Driver.Menu("commandbar_memory_minus");
            Driver.Tap(clear);
            Driver.Key("110");
            Driver.Menu("commandbar_memory_plus");
            // MemoryRows returns an empty array when the list is not on screen, so two rows also
            // proves the panel stayed open.
            Assert.Equal(2, MemoryRows().Length);

            Driver.Tap(clear);
            Driver.TapText(ResourceTable.GetString("MemoryViewStatisticsHeader"));
            Driver.TapText(statistic);

            Assert.Equal(value, Driver.Text(display));
        }

        /// <summary>The rows of the shown memory list, as the screen lists them under it.</summary>
        private string[] MemoryRows() => Driver.Screen().Split('\n')
            .SkipWhile(line => !line.Contains("memoryRecyclerView"))
            .Skip(1)
            .TakeWhile(line => line.Contains("- TextView "))
            .Select(line => line.Substring(line.IndexOf("- TextView ", StringComparison.Ordinal) + "- TextView ".Length).Trim())
            .ToArray();
    }
}
