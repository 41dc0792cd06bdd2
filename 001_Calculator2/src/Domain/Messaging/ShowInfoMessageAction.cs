/*
 * A Redux action carrying a ready-made title, message and button view model. The messaging
 * subscription passes all three straight to the message view without any resource lookup.
 */
using Calculator2.Views.Messaging;
using Flux;

namespace Calculator2.Domain.Messaging
{
    internal class ShowInfoMessageAction : IReduxAction
    {
        public ShowInfoMessageAction(string title, string message, MessageButtonViewModel buttonViewModel)
        {
            Title = title;
            Message = message;
            ButtonViewModel = buttonViewModel;
        }

        public string Title { get; }

        public string Message { get; }

        public MessageButtonViewModel ButtonViewModel { get; }
    }
}
