/*
 * Sends one analytics event for every navigation action seen on the action stream; the factory
 * returns a function that subscribes to the stream and gives back the IDisposable that stops
 * tracking.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using Calculator2.Domain.Navigation;
using Calculator2.Infrastructure.Analytics;
using Flux;

namespace Calculator2.Domain.Analytics
{
    internal static class Subscriptions
    {
        /// <summary>
        /// Tracks each page the user navigates to.
        /// </summary>
        public static Func<IObservable<IReduxAction>, IDisposable> TrackEvent(IEventTracker eventTracker)
        {
            // The event name is fixed, and its single property, Page, holds action.Page as text.
            return actionsObservable => actionsObservable
                                        .OfType<NavigateToPageAction>()
                                        .Subscribe(action => eventTracker.TrackEvent(
                                                       "NavigateToPage",
                                                       new Dictionary<string, string> { ["Page"] = action.Page.ToString() }));
        }
    }
}
