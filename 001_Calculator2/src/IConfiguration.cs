/*
 * Exposes whether the download-for-mobile option is enabled.
 */
namespace Calculator2
{
    public interface IConfiguration
    {
        bool IsDownloadForMobileEnabled { get; }
    }
}
