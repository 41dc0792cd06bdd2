/*
 * Identifies ten calculator actions, such as Equals, Backspace, the brackets, Answer and Random.
 */
namespace Calculator2.Domain.Calculator
{
    public enum CalculatorActionId
    {
        Equals,
        Backspace,
        Clear,
        ClearError,
        OpenBracket,
        CloseBracket,
        NextFunctionArgument,
        Percentage,
        Answer,
        Random,
    }
}
