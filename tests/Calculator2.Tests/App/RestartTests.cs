/*
 * Changes a setting, moves to the units converter and adds a favourite, then on the scientific
 * calculator stores a result in memory and leaves one entry in the history. After Restart on the
 * same data folder, the test checks that each change survived, including which calculator was last
 * shown.
 */
using Android.Runtime;
using Xunit;

namespace Calculator2.Tests.App
{
    public sealed class RestartTests : AppTest
    {
        [Fact]
        public void SettingsLastCalculatorHistoryMemoryAndFavouritesAreThereAfterARestart()
        {
            Driver.Drawer("NavigationItemSettings");
            Driver.Tap("increaseDecimalPlacesButton");
            Driver.Tap("settingsCloseButton");
            Driver.Drawer("NavigationItemUnits");
            Driver.Tap("favourites_button");
            Driver.Menu("commandbar_favourites_add");
            Driver.Drawer("NavigationItemScientific");
            Driver.Key("1234+1=");
            Driver.Tap("memoryButton");
            Driver.Menu("commandbar_memory_plus");

            Restart();

            Assert.Equal(ResourceTable.GetString("CalculatorShortNameScientific"), Driver.Title);
            Driver.Tap("memoryButton");
            // Stored values are shown with digit grouping, so 1235 appears as "1,235".
            Assert.Contains("- TextView 1,235", Driver.Screen());
            Driver.Menu("historyList");
            Assert.Contains("- TextView 1,234 + 1 = 1,235", Driver.Screen());
            Driver.Back();
            Driver.Drawer("NavigationItemSettings");
            // The single tap on increase was kept, and the places read 5 after the restart.
            Assert.Equal("5", Driver.Text("numberOfDecimalPlacesTextView"));
            Driver.Tap("settingsCloseButton");
            Driver.Drawer("NavigationItemUnits");
            Driver.Tap("favourites_button");
            Assert.Contains("favouritesItemNameTextView TextView Metre → Foot", Driver.Screen());
        }
    }
}
