/*
 * Builds one epic from many by giving each the same action stream and merging their output actions
 * into one stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;

namespace Flux {
    public delegate IObservable<IReduxAction> Epic(IObservable<IReduxAction> actionsObservable);

    public delegate IObservable<IReduxAction> ChangeEpic<in T>(IObservable<IReduxAction> actionsObservable,
        IObservable<T> stateObservable);

    public static class ReduxObservable {
        public static Epic Combine(params Epic[] epics) {
            return actionsObservable =>
                Observable.Merge(epics.Select(e => e(actionsObservable)));
        }

        /// <summary>
        /// Each change epic also receives the same state stream.
        /// </summary>
        public static ChangeEpic<T> CombineChangeEpics<T>(params ChangeEpic<T>[] epics) {
            return (actionsObservable, stateObservable) =>
                Observable.Merge(epics.Select(e => e(actionsObservable, stateObservable)));
        }
    }
}
