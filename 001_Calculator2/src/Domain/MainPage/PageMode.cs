/*
 * Two page modes: Compact, the default value, and Extended.
 */
namespace Calculator2.Domain.MainPage
{
    public enum PageMode
    {
        Compact,
        Extended,
    }
}
