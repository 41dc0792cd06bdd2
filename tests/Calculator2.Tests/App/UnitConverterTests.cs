/*
 * Checks the unit converter page through the app driver: choosing units on each side, swapping
 * them, moving both sides into another unit group, and keeping, selecting and deleting favourite
 * conversions across a restart. xUnit builds a new instance for each test, so the constructor
 * opens the units page before every one.
 */
using Xunit;

namespace Calculator2.Tests.App
{
    public sealed class UnitConverterTests : AppTest
    {
        public UnitConverterTests()
        {
            Driver.Drawer("NavigationItemUnits");
        }

        /// <summary>
        /// Opens the unit list for one side and picks the named row from it.
        /// </summary>
        private void Choose(string side, string unit)
        {
            Driver.Tap(side);
            Driver.Row("units_list_view", unit);
        }

        [Fact]
        public void ConvertsBetweenTheChosenUnitsOfAGroupAndSwapsThem()
        {
            Choose("convert_from_button", "Kilometre");
            Choose("convert_to_button", "Metre");

            // The input starts at 1 here, so 1 km shows as 1,000 m.
            Assert.Equal("1,000 m", Driver.Text("converted_display_text_view"));

            Driver.Tap("switch_conversion_button");

            Assert.Equal("Metre", Driver.Text("convert_from_text_view"));
            Assert.Equal("Kilometre", Driver.Text("convert_to_text_view"));
            Assert.Equal("0.001 km", Driver.Text("converted_display_text_view"));

            // A unit of another group takes the other side into its group.
            Choose("convert_from_button", "Celsius");
            // Picking Celsius on the from side moved the to side out of length and into
            // temperature, landing on Kelvin.
            Assert.Equal("Kelvin", Driver.Text("convert_to_text_view"));
            Choose("convert_to_button", "Fahrenheit");
            Driver.Key("100");

            Assert.Equal("212 °F", Driver.Text("converted_display_text_view"));

            Choose("convert_from_button", "Gallon per Second (UK)");
            Choose("convert_to_button", "Litre per Second");
            // The input 100 is kept across unit changes: 100 UK gallons at 4.54609 L each gives
            // 454.609 L·s⁻¹, and per minute it is 454.609 / 60 = 7.5768166666667.
            Assert.Equal("454.609 L·s⁻¹", Driver.Text("converted_display_text_view"));
            Choose("convert_from_button", "Gallon per Minute (UK)");
            Assert.Equal("7.5768166666667 L·s⁻¹", Driver.Text("converted_display_text_view"));
        }

        [Fact]
        public void FavouritesAreAddedKeptSelectedSwipedAndDeleted()
        {
            Driver.Tap("favourites_button");
            Driver.Menu("commandbar_favourites_add");
            Driver.Tap("favourites_button");
            Choose("convert_from_button", "Celsius");
            Driver.Key("100");
            Driver.Tap("favourites_button");
            Driver.Menu("commandbar_favourites_add");

            Restart();
            Driver.Drawer("NavigationItemUnits");
            Driver.Tap("favourites_button");
            Driver.Row("favourite_unit_conversions_list_view", "Celsius → Kelvin");

            Assert.Equal("Celsius", Driver.Text("convert_from_text_view"));
            Assert.Equal("Kelvin", Driver.Text("convert_to_text_view"));
            // 100 °C is 373.15 K, so the value keyed before the restart is shown again with the
            // chosen favourite.
            Assert.Equal("373.15 K", Driver.Text("converted_display_text_view"));

            // Swiping row 0 removes Metre → Foot and leaves Celsius → Kelvin.
            Driver.Swipe("favourite_unit_conversions_list_view", 0);

            Assert.DoesNotContain("Metre → Foot", Driver.Screen());
            Assert.Contains("Celsius → Kelvin", Driver.Screen());

            // Remove deletes the favourite still selected, after which no arrow remains on screen.
            Driver.Menu("commandbar_favourites_remove");

            Assert.DoesNotContain("→", Driver.Screen());
        }
    }
}
