/*
 * Names four task states; Unknown is the default value.
 */
namespace Calculator2.Common
{
    internal enum AsyncTaskStatus
    {
        Unknown,
        Pending,
        Fulfilled,
        Rejected,
    }
}
