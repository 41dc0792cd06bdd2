/*
 * Builds subscriptions that turn About page actions into launcher calls. Each factory takes its
 * services and returns a function that, given the actions observable, filters it to one action
 * type, subscribes, and hands back the IDisposable that ends the subscription.
 */
using System;
using System.Reactive.Linq;
using Calculator2.Domain.Resources;
using Calculator2.Infrastructure;
using Calculator2.Views.Resources;
using Flux;

namespace Calculator2.Domain.About
{
    internal static class Subscriptions
    {
        public static Func<IObservable<IReduxAction>, IDisposable> OpenUrl(IUriLauncher uriLauncher)
        {
            return actionsObservable => actionsObservable
                                        .OfType<OpenUrlAction>()
                                        .Subscribe(action => uriLauncher.OpenUrlAsync(action.Url));
        }

        public static Func<IObservable<IReduxAction>, IDisposable> EmailSupport(IUriLauncher uriLauncher, IResourceLoader resourceLoader)
        {
            // The two resource strings are read each time an action arrives, not once when the
            // subscription is built.
            return actionsObservable => actionsObservable
                                        .OfType<EmailSupportAction>()
                                        .Subscribe(_ => uriLauncher.CreateEmailAsync(
                                                       resourceLoader.GetString(ResourceKey.SupportEmailAddress),
                                                       resourceLoader.GetString(ResourceKey.SupportEmailSubject)));
        }
    }
}
