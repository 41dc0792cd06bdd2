/*
 * Reads whole text files from the app's bundled assets, running each read on the thread pool so
 * the caller's thread is not blocked.
 */
using System.IO;
using System.Threading.Tasks;
using Android.Content;
using Calculator2.Shared.Infrastructure;

namespace Calculator2.Droid.Infrastructure.FileStorage {

internal sealed partial class AndroidBundledFileStore : IFileStore {

    private readonly Context _context;

    public AndroidBundledFileStore(Context context) {
        _context = context;
    }

    public Task<string> ReadAsync(string filepath) {
        return Task.Run(() => Read(filepath));
    }

    private string Read(string filepath) {
        // The using block closes the asset stream along with the reader, even when the read
        // throws.
        using (var reader = new StreamReader(_context.Assets.Open(filepath))) {
            return reader.ReadToEnd();
        }
    }

}

}
