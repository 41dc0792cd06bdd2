/*
 * Clipboard contract: writes text synchronously and reads it back asynchronously.
 */
using System.Threading.Tasks;

namespace Calculator2.Infrastructure.Clipboard
{
    public interface IClipboard
    {
        void SetContent(string content);

        Task<string> GetContentAsync();
    }
}
