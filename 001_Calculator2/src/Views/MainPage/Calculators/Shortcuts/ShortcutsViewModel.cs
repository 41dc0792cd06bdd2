/*
 * Holds the state of one calculator's shortcuts modal. The extension subscribes to that
 * calculator's page state and copies two values onto the view model: whether the modal is open,
 * and the key entered last.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using Calculator2.Common;
using Calculator2.Domain;
using Calculator2.Domain.Calculator;
using Flux;

namespace Calculator2.Views.MainPage.Calculators.Shortcuts
{
    public class ShortcutsViewModel : NotifyingModel
    {
        private bool _open;

        public bool IsOpen
        {
            get => _open;
            // Only IsOpen raises a change notification. LastEnteredKey and the other properties
            // are plain properties.
            internal set => SetPropertyAndNotifyChange(ref _open, value);
        }

        public char LastEnteredKey { get; internal set; }
        public IReadOnlyCollection<ShortcutItemViewModel> ItemViewModels { get; internal set; }
        public Action OnClose { get; internal set; }
        public Action<ShortcutItemViewModel> OnShortcutSelected { get; internal set; }
    }

    internal static class ShortcutsViewModelExtensions
    {
        public static IDisposable CreateSubscription(
            this ShortcutsViewModel viewModel,
            IStore<State> store,
            Domain.Calculator.Calculator calculator)
        {
            return store.ObserveState(state =>
            (
                state.CalculatorPageState.CalculatorPage(calculator).IsShortcutsModalOpen,
                state.CalculatorPageState.CalculatorPage(calculator).LastEnteredKey
            )).SubscribeForUI(state =>
                {
                    // Set before IsOpen, so anything that reacts to IsOpen's change notification
                    // already sees the new key.
                    viewModel.LastEnteredKey = state.LastEnteredKey;
                    viewModel.IsOpen = state.IsShortcutsModalOpen;
                }
            );
        }
    }
}
