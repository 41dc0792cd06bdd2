/*
 * Connects message actions to the message view. Each method returns a function that takes the
 * action stream, subscribes to it and returns the subscription, so the caller controls its
 * lifetime by disposing it. ShowMessage resolves resource keys to text first, while
 * ShowInfoMessage shows the action's strings and button as they are.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Calculator2.Views;
using Calculator2.Views.Messaging;
using Calculator2.Views.Resources;
using Flux;

namespace Calculator2.Domain.Messaging
{
    internal static class Subscriptions
    {
        public static Func<IObservable<IReduxAction>, IDisposable> ShowMessage(
            IMessageView messageView,
            IResourceLoader resourceLoader)
        {
            return (actionObservable) =>
            {
                // SelectMany starts a ShowAsync for each matching action as it arrives, without
                // waiting for earlier ones, so two quick messages both reach the view. The empty
                // Subscribe discards each result.
                return actionObservable
                       .OfType<ShowMessageAction>()
                       .ObserveOnCurrentContext()
                       .SelectMany(action => messageView.ShowAsync(resourceLoader.GetString(action.Title),
                                                                   resourceLoader.GetString(action.Message))
                                                        .ToObservable())
                       .Subscribe();
            };
        }

        public static Func<IObservable<IReduxAction>, IDisposable> ShowInfoMessage(IMessageView messageView)
        {
            return (actionObservable) =>
            {
                // Uses the same pipeline as ShowMessage, but passes the literal title, message and
                // button view model through.
                return actionObservable
                       .OfType<ShowInfoMessageAction>()
                       .ObserveOnCurrentContext()
                       .SelectMany(action => messageView.ShowAsync(action.Title,
                                                                   action.Message,
                                                                   action.ButtonViewModel)
                                                        .ToObservable())
                       .Subscribe();
            };
        }
    }
}
