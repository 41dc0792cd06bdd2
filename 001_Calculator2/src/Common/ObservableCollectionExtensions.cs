using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reactive.Linq;

namespace Calculator2.Common
{
    /// <summary>
    /// Helpers that bring an ObservableCollection in line with a source list while raising as few
    /// change notifications as possible.
    /// </summary>
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// One lock shared by all collections, so concurrent updates of any two collections run one
        /// after the other.
        /// </summary>
        private static readonly object LockObject = new object();

        /// <summary>
        /// Makes observableCollection equal to collection in order and content. A single added or
        /// removed item becomes one Insert or Remove; anything else becomes a Clear and a full
        /// refill.
        /// </summary>
        public static void UpdateFrom<T>(this ObservableCollection<T> observableCollection,
                                         IList<T>                     collection)
        {
            lock (LockObject)
            {
                // Nothing is raised when both already hold the same items in the same order.
                if (observableCollection.SequenceEqual(collection))
                {
                    return;
                }

                // An empty source always ends in a single Clear.
                if (collection.Count == 0)
                {
                    observableCollection.Clear();
                }
                else if (observableCollection.Count == collection.Count - 1)
                {
                    // Takes the first source item missing from the target, found by Equals. With
                    // duplicates there may be none, or the insert may do nothing useful, and the
                    // check below then falls back to a rebuild.
                    var item  = collection.FirstOrDefault(candidate => !observableCollection.Contains(candidate));
                    var index = collection.IndexOf(item);

                    // For example, target [a, c] and source [a, b, c] finds b at index 1 and
                    // inserts it there.
                    if (index >= 0)
                    {
                        observableCollection.Insert(index, item);
                    }
                }
                else if (observableCollection.Count == collection.Count + 1)
                {
                    // Removes the first target item missing from the source, so a move or reorder
                    // alongside the removal still ends in a rebuild; with duplicates there may be
                    // none, and the rebuild below follows.
                    var item = observableCollection.FirstOrDefault(candidate => !collection.Contains(candidate));

                    observableCollection.Remove(item);
                }

                // A one-item change that left the order different from the source falls through to
                // the full rebuild below.
                if (observableCollection.SequenceEqual(collection))
                {
                    return;
                }

                observableCollection.Clear();

                foreach (var item in collection)
                {
                    observableCollection.Add(item);
                }
            }
        }
        
        /// <summary>
        /// Gives the event args of each CollectionChanged raised while subscribed; unsubscribes on
        /// disposal.
        /// </summary>
        public static IObservable<NotifyCollectionChangedEventArgs> ObserveCollectionChanges<T>(this ObservableCollection<T> collection) =>
            Observable
                .FromEventPattern<NotifyCollectionChangedEventHandler, NotifyCollectionChangedEventArgs>(h => collection.CollectionChanged += h,
                                                                                                         h => collection.CollectionChanged -= h)
                .Select(pattern => pattern.EventArgs);
    }
}
