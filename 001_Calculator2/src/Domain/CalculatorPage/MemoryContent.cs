/*
 * Two kinds of memory content: Values, the default value, and Statistics.
 */
namespace Calculator2.Domain.CalculatorPage
{
    public enum MemoryContent
    {
        Values,
        Statistics,
    }
}
