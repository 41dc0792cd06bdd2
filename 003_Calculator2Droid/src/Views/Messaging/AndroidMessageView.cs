/*
 * Shows a Material alert dialog with the given title and message, with either a confirm and a
 * close button or a single close button labelled from the localised string resources.
 */
using System.Threading.Tasks;
using AndroidX.AppCompat.App;
using Android.Content;
using Calculator2.Droid.Views.Resources;
using Calculator2.Views.Messaging;
using Google.Android.Material.Dialog;

namespace Calculator2.Droid.Views.Messaging
{
    internal sealed class AndroidMessageView : IMessageView
    {
        private readonly Context _context;

        public AndroidMessageView(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Returns an already completed task once the dialog is shown, so awaiting it does not wait
        /// for a button press.
        /// </summary>
        public Task ShowAsync(string title, string message, MessageButtonViewModel confirm = null)
        {
            AlertDialog.Builder alertDialogBuilder = new MaterialAlertDialogBuilder(_context).SetTitle(title).SetMessage(message);

            if (confirm != null)
            {
                // The empty close handlers still work because alert dialog buttons dismiss the
                // dialog after their listener runs.
                alertDialogBuilder
                    .SetPositiveButton(
                        confirm.Label,
                        (s, e) => confirm.Action.Invoke()
                    )
                    .SetNegativeButton(
                        AndroidResourceLoader.GetLocalisedString("MessageViewClose"),
                        (s, e) => { }
                    );
            }
            else
            {
                alertDialogBuilder.SetPositiveButton(
                    AndroidResourceLoader.GetLocalisedString("MessageViewClose"),
                    (s, e) => { }
                );
            }

            alertDialogBuilder.Show();

            return Task.CompletedTask;
        }
    }
}
