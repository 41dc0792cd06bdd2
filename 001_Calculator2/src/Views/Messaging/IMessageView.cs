/*
 * Shows a titled message asynchronously; the confirm button is optional and defaults to null.
 */
using System.Threading.Tasks;

namespace Calculator2.Views.Messaging
{
    public interface IMessageView
    {
        Task ShowAsync(
            string title,
            string message,
            MessageButtonViewModel confirm = null);
    }
}
