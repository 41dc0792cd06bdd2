/*
 * Builds the basic calculator's view model, working in decimal, and keeps it in step with the
 * store. The display text and the expression are pushed into the view model through UI
 * subscriptions. The shared calculator subscription from CreateSubscription covers the rest. All
 * three go into one composite, so a single Dispose call releases them.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using Flux;
using Calculator2.Common;
using Calculator2.Core;
using Calculator2.Domain;
using Calculator2.Domain.Calculator;
using Calculator2.Views.Resources;

namespace Calculator2.Views.MainPage.Calculators.Basic
{
    public class BasicCalculatorOrchestrator : IPageOrchestrator<CalculatorViewModel>, IDisposable
    {
        private readonly IDisposable _subscriptions;

        internal BasicCalculatorOrchestrator(IStore<State> store, IDispatcher dispatcher, IResourceLoader resourceLoader)
        {
            // The basic calculator gets an empty list of memory functions.
            ViewModel = new CalculatorViewModel
            {
                DisplayViewModel = DisplayViewModelFactory.Create(Calculator.Basic, dispatcher, NumberBase.Decimal, true)
            }.WithBaseProperties(Calculator.Basic, Enumerable.Empty<Domain.Memory.MemoryFunctionId>(), dispatcher, resourceLoader);

            // ViewModel is assigned above before subscribing, because these callbacks write into
            // it.
            _subscriptions = new CompositeDisposable
            {
                store
                    .ObserveState(state => state.BasicCalculatorDisplay())
                    .SubscribeForUI(displayText =>
                    {
                        ViewModel.DisplayViewModel.DisplayText = displayText;
                    }),
                store
                    .ObserveState(state => state.BasicCalculatorExpression)
                    .SubscribeForUI(expression => { ViewModel.Expression = expression; }),
                ViewModel.CreateSubscription(store, dispatcher, Calculator.Basic)
            };
        }

        public CalculatorViewModel ViewModel { get; }

        public void Dispose() => _subscriptions.Dispose();
    }
}
