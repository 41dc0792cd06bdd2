// Test harness: the app joined as MainActivity joins it (services in an IoCContainer, then
// AppOrchestrator, then page orchestrators resolved from the container), with every
// infrastructure service answered by a recording fake.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Calculator2.Domain;
using Calculator2.Domain.ExchangeRates;
using Calculator2.Domain.FavouriteCurrencyConversions;
using Calculator2.Domain.FavouriteUnitConversions;
using Calculator2.Domain.History;
using Calculator2.Domain.Memory;
using Calculator2.Domain.Products;
using Calculator2.Infrastructure;
using Calculator2.Infrastructure.Analytics;
using Calculator2.Infrastructure.Clipboard;
using Calculator2.Infrastructure.ExchangeRates;
using Calculator2.Infrastructure.Preferences;
using Calculator2.Infrastructure.Products;
using Calculator2.Views.LiveTiles;
using Calculator2.Views.Messaging;
using Calculator2.Views.Navigation;
using Calculator2.Views.ProgressIndicator;
using Calculator2.Views.Resources;
using Flux;

namespace Calculator2.Tests.Shared
{
    /// <summary>
    /// Records each call. Strings answer with the first argument's name, tasks complete at once
    /// with an empty or default result, observables are subjects a test can push into, and the
    /// rest answer default: so the licence cache answers unpaid.
    /// </summary>
    public class Fake : DispatchProxy
    {
        public readonly List<(string Method, object[] Args)> Calls = new();
        private readonly Dictionary<MethodInfo, object> _subjects = new();

        protected override object Invoke(MethodInfo method, object[] args)
        {
            Calls.Add((method.Name, args));
            var type = method.ReturnType;
            if (type == typeof(string)) return args.Length > 0 ? args[0]?.ToString() : string.Empty;
            if (type == typeof(Task)) return Task.CompletedTask;
            if (Is(type, typeof(Task<>))) return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(Arg(type)).Invoke(null, new[] { Empty(Arg(type)) });
            if (Is(type, typeof(IObservable<>)))
                return _subjects.TryGetValue(method, out var subject) ? subject : _subjects[method] = Activator.CreateInstance(typeof(Subject<>).MakeGenericType(Arg(type)));
            return Empty(type);
        }

        private static bool Is(Type type, Type definition) => type.IsGenericType && type.GetGenericTypeDefinition() == definition;
        private static Type Arg(Type type) => type.GetGenericArguments()[0];
        private static object Empty(Type type) =>
            Is(type, typeof(IEnumerable<>)) ? Array.CreateInstance(Arg(type), 0) : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
    }

    internal sealed class App : IDisposable
    {
        private static readonly Type[] Services =
        {
            typeof(IPreferenceStore), typeof(IProductLicenceCache), typeof(IProductLicenceService), typeof(IProductDataService),
            typeof(IResourceLoader), typeof(IConfiguration), typeof(IClipboard), typeof(IExchangeRatesResource), typeof(IEventTracker), typeof(IUriLauncher),
            typeof(IProgressIndicatorView), typeof(IMessageView), typeof(INavigator), typeof(ILiveTilesService),
            typeof(ICalculatorLiveTilesUpdater), typeof(ICurrencyLiveTileUpdater), typeof(IUnitsLiveTileUpdater),
            typeof(IDataStore<IEnumerable<SerializeableFavouriteCurrencyConversion>>), typeof(IDataStore<IEnumerable<SerializeableFavouriteUnitConversion>>),
            typeof(IDataStore<IEnumerable<HistoricCalculation>>), typeof(IDataStore<IEnumerable<MemoryItem>>), typeof(IDataStore<TimestampedExchangeRates>)
        };

        private readonly IoCContainer _container = new IoCContainer();

        public App(string initialCalculatorId)
        {
            // Without a synchronization context the UI subscriptions run synchronously.
            SynchronizationContext.SetSynchronizationContext(null);
            var register = typeof(IoCContainer).GetMethods().Single(m => m.Name == nameof(IoCContainer.Register) && m.GetParameters().Length == 1);
            foreach (var service in Services)
            {
                register.MakeGenericMethod(service).Invoke(_container, new[] { DispatchProxy.Create(service, typeof(Fake)) });
            }

            Orchestrator = new AppOrchestrator(initialCalculatorId, _container);
        }

        public AppOrchestrator Orchestrator { get; }

        public State State => _container.Get<IStore<State>>().GetState();

        public T Page<T>() => _container.Resolve<T>();

        public Fake Fake<T>() => (Fake) (object) _container.Get<T>();

        /// <summary>
        /// The billing service reports a successful purchase, as the store would.
        /// </summary>
        public void Purchase(ProductId productId) =>
            ((Subject<ProductPurchase>) _container.Get<IProductLicenceService>().ProductPurchaseObservable).OnNext(new ProductPurchase(productId));

        public void Dispose() => Orchestrator.Dispose();
    }
}
