/*
 * Command bar modes; Hidden is the default value, followed by Favourites, Memory and History.
 */
namespace Calculator2.Domain.CalculatorPage
{
    enum CommandBarMode
    {
        Hidden,
        Favourites,
        Memory,
        History,
    }
}
