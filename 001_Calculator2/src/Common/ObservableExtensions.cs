/*
 * Maps each value, then drops any result equal to the one before it.
 */
using System;
using System.Reactive.Linq;

namespace Calculator2.Common
{
    public static class ObservableExtensions
    {
        /// <summary>
        /// With an identity selector, the input 1,1,2,1 yields 1,2,1.
        /// </summary>
        public static IObservable<TResult> SelectDistinct<T, TResult>(this IObservable<T> observable, Func<T, TResult> selector) =>
            observable
                .Select(selector)
                .DistinctUntilChanged();
    }
}
