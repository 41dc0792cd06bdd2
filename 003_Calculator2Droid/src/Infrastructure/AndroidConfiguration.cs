namespace Calculator2.Droid.Infrastructure {

/// <summary>
/// The download-for-mobile page is for the desktop app; Android never shows it.
/// </summary>
internal sealed class AndroidConfiguration : IConfiguration {

    public bool IsDownloadForMobileEnabled => false;

}

}
