/*
 * Progress indicator actions: flash a message, show an indeterminate indicator with a message, or
 * hide it with no data. Subscriptions turns each of them into a call on the view.
 */
namespace Calculator2.Domain.ProgressIndicator
{
    using Flux;

    internal class FlashProgressIndicatorAction : IReduxAction
    {
        public FlashProgressIndicatorAction(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }

    internal class ShowProgressIndicatorAction : IReduxAction
    {
        public ShowProgressIndicatorAction(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }

    internal class HideProgressIndicatorAction : IReduxAction
    {
    }
}
