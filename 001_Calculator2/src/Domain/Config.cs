/*
 * Maps page keys to external URLs. The About and download pages look these keys up when they open
 * a link.
 */
using System.Collections.Generic;

namespace Calculator2.Domain
{
    internal static class Config
    {
        /// <summary>
        /// Indexing with a key that is not listed here throws KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<string, string> Urls = new Dictionary<string, string>
        {
            { "GetItOnGooglePlay", "https://apps.example/android/calculator2" },
            { "GetItOnWindows", "https://apps.example/windows/calculator2" },
            { "DownloadOnTheAppStore", "https://apps.example/ios/calculator2" },
            { "PrivacyPolicy", "https://docs.example/calculator2/privacy-policy" },
            { "UserGuide", "https://docs.example/calculator2/user-guide" }
        };
    }
}
