/*
 * Checks the scientific calculator, which opens in the constructor. It covers the functions panel
 * in each angle mode chosen from the toolbar, constants picked from their panel, and exponent
 * entry with the fixed-point/scientific toggle. Function clears the display, enters a function
 * between two runs of keys, and returns the display text.
 */
using Xunit;

namespace Calculator2.Tests.App
{
    public sealed class ScientificCalculatorTests : AppTest
    {
        public ScientificCalculatorTests()
        {
            Driver.Drawer("NavigationItemScientific");
        }

        [Fact]
        public void FunctionsPanelWorksInEachAngleModeChosenFromTheToolbar()
        {
            // asin(1) is a quarter turn: π/2 radians, 100 gradians or 90 degrees.
            foreach (var (mode, title, asinOfOne) in new[]
            {
                ("Radians", "RAD", "1.5707963267949"), ("Gradians", "GRAD", "100"), ("Degrees", "DEG", "90")
            })
            {
                Driver.Menu("angleMode");
                Driver.Popup("angleMode" + mode);

                // The toolbar item's text shows the short name of the chosen mode.
                Assert.Contains("angleMode " + title, Driver.Screen());
                Assert.Equal(asinOfOne, Function("asin", "", "1="));
            }

            Assert.Equal("3", Function("logarithm10", "", "1000="));
            Assert.Equal("64", Function("twoToThePower", "", "6="));
            // Factorial acts on the number already entered, so it is given "5" before and only "="
            // after: 5! = 120.
            Assert.Equal("120", Function("factorial", "5", "="));
            // The panel closes after a function is picked.
            Assert.False(Driver.IsVisible("scientificFunctionsView"));
        }

        [Fact]
        public void ConstantChosenFromTheConstantsPanelGoesIntoTheDisplay()
        {
            Driver.Tap("constantsButton");

            Driver.Row("constantsView", "Standard Acceleration Due to Gravity");

            // A constant puts its value in the display and its symbol in the expression.
            Assert.Equal("9.80665", Driver.Text("displayTextView"));
            Assert.Equal("g", Driver.Text("expressionTextView"));
            Assert.False(Driver.IsVisible("constantsView"));

            foreach (var (constant, value) in new[] { ("Bernstein Constant", "0.28016949902387"), ("MRB Constant", "0.18785964246207") })
            {
                Driver.Tap("constantsButton");
                Driver.Row("constantsView", constant);
                Assert.Equal(value, Driver.Text("displayTextView"));
            }
        }

        [Fact]
        public void ExponentKeyEntersAPowerOfTenAndTheDisplayTogglesFixedPointAndScientific()
        {
            Driver.Key("2");
            Driver.Tap("exponentButton");
            Driver.Tap("negateButton");
            Driver.Key("3");
            // The negate key during exponent entry makes the exponent negative: 2 × 10⁻³.
            Assert.Equal("2E-3", Driver.Text("displayTextView"));

            Driver.Key("=");
            Assert.Equal("0.002", Driver.Text("displayTextView"));

            Driver.Tap("functionsButton");
            Driver.Tap("functions_scientific_fixedPointToScientificButton");
            // The scientific form writes the exponent with three digits.
            Assert.Equal("2E-003", Driver.Text("displayTextView"));

            Driver.Tap("functions_scientific_fixedPointToScientificButton");
            Assert.Equal("0.002", Driver.Text("displayTextView"));
        }

        /// <summary>Clears, types the keys before, picks the function from the panel, types the keys after.</summary>
        private string Function(string name, string before, string after)
        {
            Driver.Tap("clearButton");
            Driver.Key(before);
            Driver.Tap("functionsButton");
            Driver.Tap($"functions_scientific_{name}Button");
            Driver.Key(after);
            return Driver.Text("displayTextView");
        }
    }
}
