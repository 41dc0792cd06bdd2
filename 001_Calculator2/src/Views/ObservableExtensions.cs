/*
 * Delivers observable notifications on the synchronization context that is current when the
 * subscription is set up, so UI-bound callbacks run on that thread.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;

namespace Calculator2.Views
{
    public static class ObservableExtensions
    {
        public static IDisposable SubscribeForUI<T>(this IObservable<T> observable, Action<T> action)
        {
            return observable.ObserveOnCurrentContext().Subscribe(action);
        }

        public static IObservable<T> ObserveOnCurrentContext<T>(this IObservable<T> observable)
        {
            if (SynchronizationContext.Current != null)
            {
                return observable.ObserveOn(SynchronizationContext.Current);
            }
            // With no context, notifications stay on whatever thread the source emits on.
            return observable;
        }
    }
}
