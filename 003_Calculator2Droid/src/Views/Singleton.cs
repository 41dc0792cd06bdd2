/*
 * Holds one process-wide IoC container behind a static instance and passes resolve and register
 * calls straight to it, so whatever is registered through Current is what later Resolve calls draw
 * from.
 */
using System;
using Flux;

namespace Calculator2.Droid.Views
{
    internal class Singleton : IResolver, IRegistrar
    {
        
        public IoCContainer Container { get; } = new IoCContainer();

        public static Singleton Current { get; } = new Singleton();

        #region IResolver
        
        /// <summary>
        /// Named parameter overrides pass unchanged to the container.
        /// </summary>
        public T Resolve<T>(params Tuple<string, object>[] namedParameterOverloads)
        {
            return Container.Resolve<T>(namedParameterOverloads);
        }

        #endregion

        #region IRegistrar

        public void Reset()
        {
            Container.Reset();
        }

        public void Register<T1, T2>() where T2 : T1
        {
            Container.Register<T1, T2>();
        }

        public void Register<T1>(T1 instance)
        {
            Container.Register(instance);
        }
        #endregion
    }
}
