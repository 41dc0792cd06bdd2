/*
 * Builds the programmer calculator page: a view model whose child view models turn user commands
 * into dispatched actions, and a set of store subscriptions that copy state back into those
 * children. Commands go out through the dispatcher, and shown values come back only through the
 * subscriptions, so a command's effect appears once the store emits. The view model is built
 * before the subscriptions because each subscription writes into it. Disposing the orchestrator
 * ends every subscription at once.
 */
namespace Calculator2.Views.MainPage.Calculators.Programmer
{
    using Ascii;
    using Domain;
    using Domain.Calculator;
    using Domain.Memory;
    using Flux;
    using System.Reactive.Disposables;

    public class ProgrammerCalculatorOrchestrator : IPageOrchestrator<ProgrammerCalculatorViewModel>, System.IDisposable
    {
        /// <summary>
        /// The memory statistics offered on this page, handed to WithBaseProperties;
        /// ProgrammerStatisticsViewModelExtensions computes each one with ExecuteLongFunction and
        /// disables any that throws.
        /// </summary>
        private static readonly MemoryFunctionId[] MemoryFunctionIds =
        [
            MemoryFunctionId.Count,
            MemoryFunctionId.Sum,
            MemoryFunctionId.SumOfSquares,
            MemoryFunctionId.Mode,
            MemoryFunctionId.Median,
            MemoryFunctionId.ArithmeticMean,
            MemoryFunctionId.RootMeanSquare,
            MemoryFunctionId.StandardDeviation,
            MemoryFunctionId.Variance,
            MemoryFunctionId.SampleStandardDeviation,
            MemoryFunctionId.SampleVariance
        ];

        /// <summary>
        /// Holds every subscription made in the constructor so that Dispose can end them together.
        /// </summary>
        private readonly CompositeDisposable _subscriptions;

        internal ProgrammerCalculatorOrchestrator(
            IStore<State> store,
            IDispatcher dispatcher,
            Resources.IResourceLoader resourceLoader)
        {
            // The four display view models share the dispatcher but each is created for its own
            // number base, and each is fed by its own display selector below. The bit toggle
            // parses its parameter with int.Parse, so a non-numeric parameter throws
            // FormatException before anything is dispatched.
            ViewModel = new ProgrammerCalculatorViewModel
            {
                OnSwitchNumberBase = numberBase => dispatcher.Dispatch(new Domain.Calculator.Programmer.SwitchNumberBaseAction(numberBase)),
                DisplayViewModel = DisplayViewModelFactory.Create(Calculator.Programmer, dispatcher, Core.NumberBase.Decimal),
                HexadecimalDisplayViewModel = DisplayViewModelFactory.Create(Calculator.Programmer, dispatcher, Core.NumberBase.Hexadecimal),
                OctalDisplayViewModel = DisplayViewModelFactory.Create(Calculator.Programmer, dispatcher, Core.NumberBase.Octal),
                BinaryDisplayViewModel = DisplayViewModelFactory.Create(Calculator.Programmer, dispatcher, Core.NumberBase.Binary),
                FunctionsViewModel = Functions.FunctionsViewModelFactory.Create(Calculator.Programmer, dispatcher),
                BitsViewModel = new BitsViewModel
                {
                    OnBitToggle = bit => dispatcher.Dispatch(new Domain.Calculator.Programmer.ToggleBitAction(int.Parse(bit)))
                },
                AsciiViewModel = Ascii.AsciiViewModelFactory.Create(dispatcher)
            }.WithBaseProperties(Calculator.Programmer, MemoryFunctionIds, dispatcher, resourceLoader);

            // StatisticsViewModel is not assigned in the initializer above; it is read from the
            // object that WithBaseProperties returned.
            _subscriptions =
            [
                ViewModel.AsciiViewModel.CreateSubscription(store),
                ViewModel.BitsViewModel.CreateSubscription(store),
                ViewModel.StatisticsViewModel.CreateSubscription(store),
                store.ObserveState(state => state.ProgrammerCalculatorDecimalDisplay()).SubscribeForUI(displayText => ViewModel.DisplayViewModel.DisplayText = displayText),
                store.ObserveState(state => state.ProgrammerCalculatorExpression).SubscribeForUI(expression => ViewModel.Expression = expression),
                store.ObserveState(state => state.ProgrammerCalculatorNumberBase).SubscribeForUI(numberBase => ViewModel.NumberBase = numberBase),
                store.ObserveState(state => state.ProgrammerCalculatorHexadecimalDisplay()).SubscribeForUI(displayText => ViewModel.HexadecimalDisplayViewModel.DisplayText = displayText),
                store.ObserveState(state => state.ProgrammerCalculatorOctalDisplay()).SubscribeForUI(displayText => ViewModel.OctalDisplayViewModel.DisplayText = displayText),
                store.ObserveState(state => state.ProgrammerCalculatorBinaryDisplay()).SubscribeForUI(displayText => ViewModel.BinaryDisplayViewModel.DisplayText = displayText),
                ViewModel.CreateSubscription(store, dispatcher, Calculator.Programmer)
            ];
        }

        /// <summary>
        /// Set once in the constructor and never replaced.
        /// </summary>
        public ProgrammerCalculatorViewModel ViewModel { get; }

        /// <summary>
        /// Disposing the composite disposes each subscription, after which state changes no longer
        /// reach the view model; a second call does nothing further.
        /// </summary>
        public void Dispose() => _subscriptions?.Dispose();
    }
}
