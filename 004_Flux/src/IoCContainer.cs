/*
 * Maps abstract types to concrete types or ready instances, and builds concrete types through
 * their constructor. Get looks up the cache first; on a miss it builds the registered concrete
 * type, filling each constructor parameter from the container in turn, and caches the result.
 * Every later Get for that type returns the same instance until Reset clears both dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Flux {
    public class IoCContainer : IIoCContainer, IRegistrar, IResolver {
        public T Get<T>() {
            return (T) GetOrCreateCachedInstance(typeof(T));
        }

        public object Get(Type type) {
            return GetOrCreateCachedInstance(type);
        }

        public void Reset() {
            _cachedInstantiatedTypesDictionary.Clear();
            _registeredTypesDictionary.Clear();
        }

        public void Register<T1, T2>() where T2 : T1 {
            Register(typeof(T1), typeof(T2));
        }

        /// <summary>
        /// The instance is cached under T1, its static type, while the mapping records its runtime
        /// type.
        /// </summary>
        public void Register<T1>(T1 instance) {
            var type = typeof(T1);
            Register(type, instance.GetType());
            if (!_cachedInstantiatedTypesDictionary.ContainsKey(type)) {
                _cachedInstantiatedTypesDictionary.Add(type, instance);
            }
        }

        private void Register(Type interfaceType, Type instanceType) {
            // The first registration for a type wins, and later ones are ignored without error.
            if (!_registeredTypesDictionary.ContainsKey(interfaceType)) {
                _registeredTypesDictionary.Add(interfaceType, instanceType);
            }
        }

        public T Resolve<T>(params Tuple<string, object>[] namedParameterOverloads) {
            return (T) Resolve(typeof(T), namedParameterOverloads);
        }

        /// <summary>
        /// Uses the first declared constructor. A parameter whose name matches an override takes
        /// that value, and any other parameter is fetched or built as a cached singleton. For a
        /// constructor (ILogger log, int size) called with ("size", 5), log comes from the
        /// container and size is 5. The object built here is not itself cached.
        /// </summary>
        private object Resolve(Type type, params Tuple<string, object>[] namedParameterOverloads) {
            var constructorInfo = type.GetTypeInfo().DeclaredConstructors.First();
            return constructorInfo.Invoke(
                constructorInfo.GetParameters()
                    .Select(parameterInfo => new {
                        parameterInfo,
                        tuple = namedParameterOverloads.FirstOrDefault(t => t.Item1 == parameterInfo.Name)
                    })
                    .Select(e => e.tuple != null
                        ? e.tuple.Item2
                        : GetOrCreateCachedInstance(e.parameterInfo.ParameterType)).ToArray());
        }

        private object GetOrCreateCachedInstance(Type type) {
            if (_cachedInstantiatedTypesDictionary.ContainsKey(type)) {
                return _cachedInstantiatedTypesDictionary[type];
            }
            // The indexer throws KeyNotFoundException when nothing was registered for the type.
            var instance = Resolve(_registeredTypesDictionary[type]);
            _cachedInstantiatedTypesDictionary.Add(type, instance);
            return instance;
        }

        private readonly IDictionary<Type, object> _cachedInstantiatedTypesDictionary = new Dictionary<Type, object>();
        private readonly IDictionary<Type, Type> _registeredTypesDictionary = new Dictionary<Type, Type>();
    }
}
