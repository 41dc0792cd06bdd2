/*
 * A Redux action that names its title and message by resource key. The messaging subscription
 * resolves both keys to strings through the resource loader before showing them.
 */
using Calculator2.Domain.Resources;
using Flux;

namespace Calculator2.Domain.Messaging
{
    internal class ShowMessageAction : IReduxAction
    {
        public ShowMessageAction(ResourceKey title, ResourceKey message)
        {
            Title = title;
            Message = message;
        }

        public ResourceKey Title { get; }

        public ResourceKey Message { get; }
    }
}
