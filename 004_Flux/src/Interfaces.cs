/*
 * Declares the contracts used across the library: actions, type registration and lookup,
 * constructor resolution with named arguments, and a store that publishes actions and state slices
 * as observables and accepts dispatched actions.
 */
using System;

namespace Flux {
    /// <summary>
    /// Marker that every action dispatched to a store implements.
    /// </summary>
    public interface IReduxAction {
    }

    public interface IIoCContainer {
        T Get<T>();
        object Get(Type type);
    }

    public interface IRegistrar {
        /**
         * Clear all registered types and instances
         */
        void Reset();

        void Register<T1, T2>() where T2 : T1;

        void Register<T1>(T1 instance);
    }

    public interface IResolver {
        /// <summary>
        /// Each tuple pairs a constructor parameter name with the value to pass for that parameter.
        /// </summary>
        T Resolve<T>(params Tuple<string, object>[] namedParameterOverloads);
    }

    public interface IStore<out TState> {
        IObservable<IReduxAction> ObserveActions();
        IObservable<T> ObserveState<T>(Func<TState, T> keySelector);
        /// <summary>
        /// Unlike ObserveState, this omits the value current at subscription time.
        /// </summary>
        IObservable<T> ObserveStateChanges<T>(Func<TState, T> keySelector);
        TState GetState();
    }

    public interface IDispatcher {
        void Dispatch(IReduxAction action);
    }
}
