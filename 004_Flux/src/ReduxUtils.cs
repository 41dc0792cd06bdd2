/*
 * Builds a reducer for a record-like state type by running one reducer per property and passing
 * the results to the state's constructor.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Flux {
    public delegate T Reducer<T>(T state, IReduxAction action);

    public static class ReduxUtils {
        public static Reducer<T> CombineReducers<T>(params Delegate[] reducers) {
            var stateType = typeof(T);
            var propertyInfos = stateType.GetRuntimeProperties();
            var constructorInfo = stateType.GetConstructors()[0];
            // A reducer is keyed by its delegate type's first generic argument, so a Reducer<int>
            // handles every int property.
            var reducerTypeTuples = reducers.Select(r => Tuple.Create(r, r.GetType().GetGenericArguments()[0]));
            return (state, action) => {
                // The values are passed to the first public constructor in property order. That
                // order must match its parameter order.
                var propertyValues = propertyInfos.Select(info => info.GetValue(state)).Select(value => {
                    var valueType = value.GetType();
                    // The match uses the value's runtime type. When two reducers share a type, the
                    // first one listed wins.
                    return reducerTypeTuples.First(t =>
                            valueType == t.Item2)
                        .Item1.DynamicInvoke(value, action);
                }).ToArray();
                return (T) constructorInfo.Invoke(propertyValues);
            };
        }
    }
}
