/*
 * Lets a selector item report whether it is enabled through IsEnabled.
 */
namespace Calculator2.Common
{
    public interface ISelectorItemViewModel
    {
        bool IsEnabled { get; }
    }
}
