/*
 * Reads and writes whole text files in one folder. Each filename is joined to the folder path, and
 * the file I/O runs on the thread pool.
 */
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Calculator2.Shared.Infrastructure;

namespace Calculator2.Droid.Infrastructure.FileStorage {

internal class AndroidFileStore : IFileStore {

    private readonly string _storageFolderPath;

    public AndroidFileStore(string storageFolderPath) {
        _storageFolderPath = storageFolderPath;
    }

    public Task<string> ReadAsync(string filename) {
        var filePath = Path.Combine(_storageFolderPath, filename);
        return Task.Run(() => File.ReadAllText(filePath));
    }

    public Task WriteAsync(string content, string filename) {
        var filePath = Path.Combine(_storageFolderPath, filename);
        // WriteAllText replaces any existing content of the file rather than appending to it.
        return Task.Run(() => File.WriteAllText(filePath, content));
    }

}

internal sealed class AndroidInternalFileStore : AndroidFileStore {

    /// <summary>
    /// Points the store at the app's private files directory, taken from the application context.
    /// </summary>
    public AndroidInternalFileStore() : base(Application.Context.FilesDir.Path) {}

}

}
