/*
 * Reads and writes plain text on the system clipboard through a ClipboardManager that is fetched
 * once in the constructor.
 */
using System.Threading.Tasks;
using Android.Content;
using Calculator2.Infrastructure.Clipboard;
using static Android.Content.Context;

namespace Calculator2.Droid.Infrastructure.Clipboard {

internal sealed class AndroidClipboard : IClipboard {

    private readonly ClipboardManager _clipboardManager;

    public AndroidClipboard(Context context) {
        _clipboardManager = (ClipboardManager) context.GetSystemService(ClipboardService);
    }

    public void SetContent(string content) {
        _clipboardManager.Text = content;
    }

    public Task<string> GetContentAsync() {
        // A clipboard that holds no text yields an empty string instead of null, so callers need
        // no null check.
        return Task.FromResult(_clipboardManager.Text ?? string.Empty);
    }

}

}
