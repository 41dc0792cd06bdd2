/*
 * Passes navigation actions on to the view layer's navigator. Each method returns a function that
 * subscribes to the action stream and returns the subscription for the caller to dispose.
 */
using System;
using System.Reactive.Linq;
using Calculator2.Views.Navigation;
using Flux;

namespace Calculator2.Domain.Navigation
{
    internal static class Subscriptions
    {
        public static Func<IObservable<IReduxAction>, IDisposable> NavigateToPage(INavigator navigator)
        {
            return actionsObservable =>
                   {
                       return actionsObservable
                              .OfType<NavigateToPageAction>()
                              .Subscribe(action =>
                              {
                                  // No scheduler is applied in this pipeline, so the navigator is
                                  // called on whichever thread delivers the action.
                                  navigator.NavigateTo(action.Page);
                              });
                   };
        }

        public static Func<IObservable<IReduxAction>, IDisposable> GoBack(INavigator navigator)
        {
            return actionsObservable =>
            {
                return actionsObservable
                       .OfType<GoBackAction>()
                       .Subscribe(_ =>
                       {
                           // The history stack in state is changed separately, by the navigation
                           // reducer popping on the same action.
                           navigator.GoBack();
                       });
            };
        }
    }
}
