/*
 * Turns PropertyChanged events into Rx observables. Each stream attaches its handler when
 * subscribed and detaches it when the subscription is disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;

namespace Calculator2.Common
{
    public static class NotifyPropertyChangedExtensions
    {
        /// <summary>
        /// Casts the event sender back to T, so subscribers receive the changed object itself
        /// rather than the event args.
        /// </summary>
        private static IObservable<T> ObservePropertyChanges<T>(this T notifier) where T : INotifyPropertyChanged =>
            Observable
                .FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(h => notifier.PropertyChanged += h,
                                                                                         h => notifier.PropertyChanged -= h)
                .Select(pattern => (T) pattern.Sender);

        /// <summary>
        /// StartWith emits the notifier first, so a subscriber gets the current object at once and
        /// again after every property change.
        /// </summary>
        public static IObservable<T> ObserveProperties<T>(this T notifier) where T : INotifyPropertyChanged =>
            Observable.StartWith(notifier.ObservePropertyChanges(), notifier);

        /// <summary>
        /// Merges the change args of every item into one stream; the args carry the property name
        /// but not the sender.
        /// </summary>
        public static IObservable<PropertyChangedEventArgs> ObserveAllPropertyChanges(this IEnumerable<INotifyPropertyChanged> list) =>
            Observable
                .Merge(list.Select(item => Observable
                                               .FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(h => item.PropertyChanged += h,
                                                                                                                        h => item.PropertyChanged -= h)
                                               .Select(pattern => pattern.EventArgs)));
    }
}
