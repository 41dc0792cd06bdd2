/*
 * Builds the scientific calculator's view model and keeps it in step with the store. The
 * constructor wires each user callback to a dispatched action, so UI input leaves as actions and
 * comes back only through state. Store changes return through UI-thread subscriptions that set the
 * display text, expression, angle mode, statistics and the shared base properties. All of these
 * subscriptions sit in one CompositeDisposable, so disposing the orchestrator stops every update
 * at once. ViewModel is assigned before the subscriptions are created because they read its
 * DisplayViewModel and StatisticsViewModel.
 */
using System;
using System.Reactive.Disposables;
using Calculator2.Common;
using Calculator2.Core.Scientific;
using Calculator2.Domain;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.Memory;
using Calculator2.Domain.Preferences;
using Calculator2.Views.MainPage.Calculators.Constants;
using Calculator2.Views.Resources;
using Flux;

namespace Calculator2.Views.MainPage.Calculators.Scientific
{
    public class ScientificCalculatorOrchestrator : IPageOrchestrator<ScientificCalculatorViewModel>, IDisposable
    {
        /// <summary>
        /// Memory statistic ids handed to WithBaseProperties for this calculator, in this order.
        /// The array is static, so every instance shares it.
        /// </summary>
        private static readonly MemoryFunctionId[] MemoryFunctionIds =
        {
            MemoryFunctionId.Count,
            MemoryFunctionId.Sum,
            MemoryFunctionId.SumOfSquares,
            MemoryFunctionId.SumOfReciprocals,
            MemoryFunctionId.Product,
            MemoryFunctionId.Mode,
            MemoryFunctionId.Median,
            MemoryFunctionId.ArithmeticMean,
            MemoryFunctionId.GeometricMean,
            MemoryFunctionId.HarmonicMean,
            MemoryFunctionId.RootMeanSquare,
            MemoryFunctionId.StandardDeviation,
            MemoryFunctionId.Variance,
            MemoryFunctionId.SampleStandardDeviation,
            MemoryFunctionId.SampleVariance
        };

        private readonly CompositeDisposable _subscriptions;

        internal ScientificCalculatorOrchestrator(
            IStore<State> store,
            IDispatcher dispatcher,
            IResourceLoader resourceLoader)
        {
            // Each callback turns a UI event into one action tagged with Calculator.Scientific.
            // The view model therefore holds no calculation state of its own and only mirrors what
            // the store sends back.
            ViewModel = new ScientificCalculatorViewModel
            {
                DisplayViewModel = DisplayViewModelFactory.Create(
                        Domain.Calculator.Calculator.Scientific,
                        dispatcher,
                        Core.NumberBase.Decimal,
                        true),

                OnConstant =
                    constantName => dispatcher.Dispatch(
                        new ConstantAction(Domain.Calculator.Calculator.Scientific, constantName)
                    ),

                OnAngleModeChange = angleMode =>
                    dispatcher.Dispatch(new UpdateAngleModeAction(angleMode)),

                FunctionsViewModel = ScientificFunctionsViewModelFactory.Create(dispatcher),
                GroupedConstantsViewModel = GroupedConstantsViewModelFactory.Create(
                    dispatcher,
                    Domain.Calculator.Calculator.Scientific,
                    resourceLoader
                )
            }.WithBaseProperties(
                Domain.Calculator.Calculator.Scientific,
                MemoryFunctionIds,
                dispatcher,
                resourceLoader
            );

            // Each entry is a store subscription that writes one part of the view model on the UI
            // thread. They stay alive until Dispose.
            _subscriptions = new CompositeDisposable {
                ViewModel.StatisticsViewModel.CreateSubscription(store),

                store
                    .ObserveState(state => state.ScientificCalculatorDisplay())
                    .SubscribeForUI(displayText => ViewModel.DisplayViewModel.DisplayText = displayText),

                store
                    .ObserveState(state => state.ScientificCalculatorExpression)
                    .SubscribeForUI(expression => ViewModel.Expression = expression),

                store
                    .ObserveState(state => state.Preferences.AngleMode)
                    .SubscribeForUI(value => ViewModel.AngleMode = value),

                ViewModel.CreateSubscription(
                    store,
                    dispatcher,
                    Domain.Calculator.Calculator.Scientific
                )
            };
        }

        public ScientificCalculatorViewModel ViewModel { get; }
        /// <summary>
        /// Disposing the composite disposes each subscription it holds, after which the view model
        /// no longer follows the store.
        /// </summary>
        public void Dispose() => _subscriptions?.Dispose();
    }
}
