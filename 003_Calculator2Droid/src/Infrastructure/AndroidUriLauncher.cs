/*
 * Opens links and email drafts by sending Android intents through a stored Context. Both methods
 * finish synchronously and return an already completed task. If no app can handle the intent, the
 * exception is only written to the console.
 */
using System.Threading.Tasks;
using Android.Content;
using Java.Lang;
using Calculator2.Infrastructure;
using Uri = Android.Net.Uri;

namespace Calculator2.Droid.Infrastructure {

internal sealed class AndroidUriLauncher : IUriLauncher {

    /// <summary>
    /// The email MIME type, so that the send intent is offered to mail apps.
    /// </summary>
    private const string EmailMimeType = "message/rfc822";

    private readonly Context _context;

    public AndroidUriLauncher(Context context) {
        _context = context;
    }

    public Task OpenUrlAsync(string url) {
        var intent = new Intent(Intent.ActionView, Uri.Parse(url));
        try {
            _context.StartActivity(intent);
        }
        catch (ActivityNotFoundException exception) {
            System.Console.WriteLine(exception);
        }

        return Task.CompletedTask;
    }

    public Task CreateEmailAsync(string emailAddress, string subject) {
        var intent = new Intent(Intent.ActionSend);
        // ExtraEmail takes an array of addresses, so the single address is wrapped in a
        // one-element array.
        intent.PutExtra(Intent.ExtraEmail, new[] {emailAddress});
        intent.PutExtra(Intent.ExtraSubject, subject);
        intent.SetType(EmailMimeType);

        try {
            _context.StartActivity(intent);
        }
        catch (ActivityNotFoundException exception) {
            System.Console.WriteLine(exception);
        }

        return Task.CompletedTask;
    }

}

}
