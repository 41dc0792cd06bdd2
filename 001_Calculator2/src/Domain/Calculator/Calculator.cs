/*
 * Names six calculator kinds; Scientific is the default value.
 */
namespace Calculator2.Domain.Calculator
{
    public enum Calculator
    {
        Scientific,
        Basic,
        Programmer,
        Financial,
        Units,
        Currency,
    }
}
