/*
 * Navigation targets whose first six members match Calculator in name and order, followed by
 * Products, Settings and other pages.
 */
namespace Calculator2.Domain.Navigation
{
    public enum Page
    {
        Scientific,
        Basic,
        Programmer,
        Financial,
        Units,
        Currency,
        Products,
        DownloadForMobile,
        Settings,
        About,
        History,
    }
}
