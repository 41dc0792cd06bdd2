/*
 * The outcome of a calculation action: Success, or one of four error kinds.
 */
namespace Calculator2.Domain.Calculator
{
    enum CalculationActionStatus
    {
        Success,
        DivideByZeroError,
        ResultOutOfScopeError,
        InvalidArgumentError,
        UnspecifiedError,
    }
}
