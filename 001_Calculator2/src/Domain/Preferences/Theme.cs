/*
 * Theme choices; System is the default value, followed by Dark and Light.
 */
namespace Calculator2.Domain.Preferences
{
    public enum Theme
    {
        System,
        Dark,
        Light,
    }
}
