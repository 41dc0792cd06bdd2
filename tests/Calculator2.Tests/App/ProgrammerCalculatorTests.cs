/*
 * Checks the programmer calculator, which opens in the constructor. Four displays show one number
 * in decimal, hexadecimal, octal and binary, and the input base decides which digit keys can be
 * tapped. The tests also cover the bitwise and shift functions, toggling single bits of the 64-bit
 * value, and packing picked characters into its bytes.
 */
using System;
using Xunit;

namespace Calculator2.Tests.App
{
    public sealed class ProgrammerCalculatorTests : AppTest
    {
        /// <summary>
        /// The index is the digit's value, so Convert.ToInt32("C", 16) = 12 picks "C" and builds
        /// "hexadecimalCButton".
        /// </summary>
        private static readonly string[] Digits =
            { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine", "A", "B", "C", "D", "E", "F" };

        public ProgrammerCalculatorTests()
        {
            Driver.Drawer("NavigationItemProgrammer");
        }

        [Fact]
        public void EachDisplayShowsTheNumberInItsBaseAndTappingOneSwitchesTheInputBase()
        {
            Tap("hexadecimalOneButton", "hexadecimalTwoButton");

            // 12 in decimal is C in hex, 14 in octal and 1100 in binary.
            Assert.Equal(("12", "C", "14", "1100"), Displays());
            // Tapping a key the input base does not allow throws.
            Assert.Throws<InvalidOperationException>(() => Driver.Tap("hexadecimalAButton"));

            Tap("hexadecimalDisplayButton", "hexadecimalFButton");
            // Typing F in hex appends to C: 0xCF = 207 = octal 317, and binary is grouped in
            // fours.
            Assert.Equal(("207", "CF", "317", "1100 1111"), Displays());

            Driver.Tap("octalDisplayButton");
            Assert.Throws<InvalidOperationException>(() => Driver.Tap("hexadecimalEightButton"));
            Driver.Tap("hexadecimalSevenButton");
            // In octal the 7 gives 3177, grouped in threes from the right. That is 1663 decimal.
            Assert.Equal("3 177", Driver.Text("octalDisplayTextView"));

            Driver.Tap("binaryDisplayButton");
            Assert.Throws<InvalidOperationException>(() => Driver.Tap("hexadecimalTwoButton"));
            Driver.Tap("hexadecimalOneButton");
            // In binary the 1 doubles 1663 and adds one: 3327 = 1100 1111 1111.
            Assert.Equal("1100 1111 1111", Driver.Text("binaryDisplayTextView"));
        }

        [Fact]
        public void HexKeysBitwiseOperatorsAndTheShiftFunctionsGiveTheirResults()
        {
            Driver.Tap("hexadecimalDisplayButton");
            foreach (var (keys, hexadecimal) in new[]
            {
                ("F F and 3 C =", "3C"), ("5 or A =", "F"), ("F xor 3 =", "C"), ("1 not", "FF FF FF FF FF FF FF FE"),
                ("shiftLeft 1 = 4 =", "10"), ("shiftRight B 0 = 4 =", "B"), ("1 rotateRight", "80 00 00 00 00 00 00 00"),
                ("D rotateLeft", "1A"), ("E D =", "ED"), ("C 8 add 1 4 percentage =", "F0")
            })
            {
                Driver.Tap("clearButton");
                foreach (var key in keys.Split(' '))
                {
                    // Shift, rotate and percentage keys sit in the functions panel, which is
                    // opened before each of them.
                    if (key.StartsWith("shift") || key.StartsWith("rotate") || key == "percentage") { Driver.Tap("functionsButton"); }
                    Driver.Tap(key == "=" ? "equalsButton"
                        : key.Length == 1 ? "hexadecimal" + Digits[Convert.ToInt32(key, 16)] + "Button"
                        : key + "Button");
                }

                Assert.Equal(hexadecimal, Driver.Text("hexadecimalDisplayTextView"));
            }
        }

        [Fact]
        public void TappingABitTogglesItInTheNumber()
        {
            // 5 is 101. Toggling bit 1 gives 111, toggling bit 0 then gives 110, and bit 63 sets
            // the top bit: 0x8000000000000006.
            Tap("hexadecimalFiveButton", "bitsButton", "bit1", "bit0", "bit63");

            Assert.Equal("80 00 00 00 00 00 00 06", Driver.Text("hexadecimalDisplayTextView"));
            Assert.Equal(("1", "1", "0"), (Driver.Text("bit63"), Driver.Text("bit1"), Driver.Text("bit0")));
        }

        [Fact]
        public void ChosenCharactersArePackedIntoTheNumber()
        {
            Driver.Tap("asciiButton");

            // The grid starts at the space character, so a character's row is its code minus that
            // of ' '.
            Driver.Row("ascii_grid", 'A' - ' ');
            Driver.Row("ascii_grid", 'b' - ' ');

            Assert.Equal("41 62", Driver.Text("hexadecimalDisplayTextView"));
            // Each of the eight bytes shows as one character. The six empty high bytes show as
            // "·".
            Assert.Equal("······Ab", Driver.Text("ascii_text"));
        }

        private void Tap(params string[] ids)
        {
            foreach (var id in ids) { Driver.Tap(id); }
        }

        private (string, string, string, string) Displays() => (Driver.Text("decimalDisplayTextView"),
            Driver.Text("hexadecimalDisplayTextView"), Driver.Text("octalDisplayTextView"), Driver.Text("binaryDisplayTextView"));
    }
}
