/*
 * Holds the state in a Redux-style store. Each dispatched action goes through a subject, is folded
 * into the state by the reducer, and the newest state is replayed to subscribers.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Flux {
    public class Store<TState> : IStore<TState>, IDispatcher {
        private readonly Subject<IReduxAction> _actionSubject;
        private readonly IConnectableObservable<TState> _stateObservable;
        private TState _state;

        public Store(TState state, Reducer<TState> reducer) {
            _actionSubject = new Subject<IReduxAction>();
            // Scan emits each new state after an action and StartWith emits the initial one.
            // Replay(1), connected at once, lets a late subscriber see the current state
            // immediately.
            _stateObservable = _actionSubject
                .Scan(state, (s, action) => reducer(s, action))
                .StartWith(state)
                .Replay(1);
            _stateObservable.Connect();
            // This subscription keeps GetState in step with the latest reduced state.
            _stateObservable.Subscribe(s => { _state = s; });
        }

        public IStore<TState> WithEpic(Epic epic, ChangeEpic<TState> changeEpic) {
            // Actions that epics emit are fed back through the subject, so they reach the reducer
            // and the epics again.
            epic(_actionSubject).Merge(changeEpic(_actionSubject, _stateObservable)).Subscribe(action => {
                _actionSubject.OnNext(action);
            });
            return this;
        }

        public void Dispatch(IReduxAction action) {
            _actionSubject.OnNext(action);
        }

        public IObservable<IReduxAction> ObserveActions() {
            return _actionSubject;
        }

        public IObservable<T> ObserveState<T>(Func<TState, T> keySelector) {
            // Because of the replay, this emits the current slice first, then each new value that
            // differs from the previous one.
            return ObserveAllState().DistinctUntilChanged(keySelector).Select(keySelector);
        }

        public IObservable<T> ObserveStateChanges<T>(Func<TState, T> keySelector) {
            return ObserveAllState().DistinctUntilChanged(keySelector).Skip(1).Select(keySelector);
        }

        public TState GetState() {
            return _state;
        }

        public IObservable<TState> ObserveAllState() {
            return _stateObservable;
        }
    }
}
