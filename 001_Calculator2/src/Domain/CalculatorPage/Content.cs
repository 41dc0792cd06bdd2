/*
 * Names eleven kinds of page content, with Default first and then others such as Functions and
 * Bits.
 */
namespace Calculator2.Domain.CalculatorPage
{
    public enum Content
    {
        Default,
        Functions,
        Constants,
        Favourites,
        ASCII,
        Bits,
        Rates,
        Units,
        Currencies,
        Memory,
        History,
    }
}
