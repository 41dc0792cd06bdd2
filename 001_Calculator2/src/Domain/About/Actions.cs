using Flux;

namespace Calculator2.Domain.About
{
    /// <summary>
    /// Opens a web link through the URI launcher.
    /// </summary>
    internal class OpenUrlAction : IReduxAction
    {
        public OpenUrlAction(string url)
        {
            Url = url;
        }

        public string Url { get; }
    }

    /// <summary>
    /// Starts an e-mail to support, with the address and subject taken from the resources.
    /// </summary>
    internal class EmailSupportAction : IReduxAction
    {
    }
}
