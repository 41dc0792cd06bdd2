/*
 * Fills the programmer page's statistics list from memory. Whenever the store yields memory items
 * and number format options, every item view model is recomputed as a whole number and shown, or
 * disabled when its function fails.
 */
namespace Calculator2.Views.MainPage.Calculators.Programmer
{
    using Core;
    using Core.Double;
    using Domain;
    using Domain.Memory;
    using Flux;
    using Memory;
    using System;

    internal static class ProgrammerStatisticsViewModelExtensions
    {
        public static IDisposable CreateSubscription(this StatisticsViewModel viewModel, IStore<State> store) =>
            store.ObserveState(state => (items: state.Memory, options: state.Preferences.BasicNumberFormatOptions()))
                .SubscribeForUI(state =>
                {
                    foreach (var itemViewModel in viewModel.ItemViewModels)
                    {
                        // The long result is widened to double for both formatters, which give
                        // invariant text and text formatted with the preference options.
                        var presentationValue = Compute(itemViewModel.MemoryFunctionId, state);

                        if (presentationValue is not null)
                        {
                            var numberValue = presentationValue.Value;

                            var invariantText = DoubleFormatter.InvariantFormat(numberValue);
                            var localizedText = DoubleFormatter.Format(state.options)(numberValue);

                            itemViewModel.SetNumber(invariantText, localizedText);
                        }
                        else
                        {
                            itemViewModel.Disable();
                        }
                    }
                });

        private static long? Compute(
            MemoryFunctionId id,
            (System.Collections.Immutable.ImmutableList<MemoryItem> items, NumberFormatOptions options) state)
        {
            // Any exception from the function becomes null, so one failing statistic disables only
            // its own item while the loop goes on with the rest.
            try
            {
                return state.items.ExecuteLongFunction(id);
            }
            catch
            {
                return null;
            }
        }
    }
}
