/*
 * Turns progress indicator actions into view calls. Each method returns a function that takes the
 * action stream and filters one action type. It moves onto the current context, starts the
 * matching async view call, and returns the subscription for the caller to dispose.
 */
namespace Calculator2.Domain.ProgressIndicator
{
    using Flux;
    using System;
    using Calculator2.Views;
    using Calculator2.Views.ProgressIndicator;
    using System.Reactive.Threading.Tasks;
    using System.Reactive.Linq;

    internal static class Subscriptions
    {
        public static Func<IObservable<IReduxAction>, IDisposable> FlashMessage(
            IProgressIndicatorView progressIndicatorView)
        {
            return actionObservable =>
                actionObservable
                    .OfType<FlashProgressIndicatorAction>()
                    .ObserveOnCurrentContext()
                    .SelectMany(action => progressIndicatorView.FlashMessageAsync(action.Message).ToObservable())
                    .Subscribe();
        }

        public static Func<IObservable<IReduxAction>, IDisposable> ShowIndeterminate(
            IProgressIndicatorView progressIndicatorView)
        {
            return actionObservable =>
                actionObservable
                    .OfType<ShowProgressIndicatorAction>()
                    .ObserveOnCurrentContext()
                    .SelectMany(action => progressIndicatorView.ShowAsync(action.Message).ToObservable())
                    .Subscribe();
        }

        public static Func<IObservable<IReduxAction>, IDisposable> Hide(
            IProgressIndicatorView progressIndicatorView)
        {
            return actionObservable =>
                actionObservable
                    .OfType<HideProgressIndicatorAction>()
                    .ObserveOnCurrentContext()
                    .SelectMany(_ => progressIndicatorView.HideAsync().ToObservable())
                    .Subscribe();
        }
    }
}
