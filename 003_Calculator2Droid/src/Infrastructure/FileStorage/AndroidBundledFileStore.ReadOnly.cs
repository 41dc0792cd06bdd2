using System;
using System.Threading.Tasks;

namespace Calculator2.Droid.Infrastructure.FileStorage {

internal sealed partial class AndroidBundledFileStore {

    /// <summary>
    /// APK assets are read-only, so a write fails from the returned task.
    /// </summary>
    public Task WriteAsync(string content, string filename) {
        return Task.FromException(new NotSupportedException("Bundled assets are read-only: " + filename));
    }

}

}
