/*
 * Icons for navigation menu entries: the calculators and converters, plus Products, UserGuide,
 * Locked, Settings and other entries.
 */
namespace Calculator2.Views.MainPage.MainMenu
{
    public enum NavigationMenuIcon
    {
        Basic,
        Financial,
        Programmer,
        Scientific,
        Currency,
        Units,
        Products,
        DownloadForMobile,
        RateAndReview,
        UserGuide,
        Locked,
        Settings
    }
}
