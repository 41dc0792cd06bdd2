/*
 * Creates the history page view model for the calculator that is current when the page opens. It
 * wires delete, close and entry selection to dispatched actions. It also holds a store
 * subscription that keeps the history list updated; Dispose releases that subscription.
 */
using System;
using Flux;
using Calculator2.Common;
using Calculator2.Domain;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.History;
using Calculator2.Domain.Navigation;
using Calculator2.Views.MainPage.Calculators.History;

namespace Calculator2.Views.HistoryPage
{
    public class HistoryPageOrchestrator : IPageOrchestrator<HistoryPageViewModel>, IDisposable
    {
        private readonly IDisposable _subscriptions;

        internal HistoryPageOrchestrator(IStore<State> store, IDispatcher dispatcher)
        {
            // The calculator is read once here, so later changes to the current calculator do not
            // retarget this page.
            var calculator = store.GetState().CurrentCalculator();

            ViewModel = new HistoryPageViewModel
            {
                OnDeleteHistory = () =>
                {
                    dispatcher.Dispatch(new DeleteHistoryAction());
                },
                OnClose = () => { dispatcher.Dispatch(new GoBackAction()); },
                HistoryViewModel = new HistoryViewModel
                {
                    OnSelect = hc =>
                    {
                        // Selecting an entry first sends its number to the captured calculator,
                        // then navigates back.
                        dispatcher.Dispatch(new NumberStringAction(calculator, hc.Number));
                        dispatcher.Dispatch(new GoBackAction());
                    }
                }
            };

            // HistoryViewModel must already exist because the subscription binds to it; Dispose
            // releases the subscription.
            _subscriptions = ViewModel.HistoryViewModel.CreateSubscription(store, dispatcher, calculator);
        }

        public HistoryPageViewModel ViewModel { get; }

        public void Dispose()
        {
            _subscriptions.Dispose();
        }
    }
}
