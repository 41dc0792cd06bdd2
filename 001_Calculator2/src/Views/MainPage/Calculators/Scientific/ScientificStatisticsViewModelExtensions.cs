/*
 * Keeps the statistics items in step with memory. Whenever the store emits memory together with
 * the scientific number format options, every item's function is recomputed. The item then either
 * gets its number in two string forms or is disabled.
 */
using System;
using System.Reactive.Disposables;
using Calculator2.Core.Double;
using Calculator2.Domain;
using Calculator2.Domain.Memory;
using Calculator2.Views.MainPage.Calculators.Memory;
using Flux;

namespace Calculator2.Views.MainPage.Calculators.Scientific
{
    internal static class ScientificStatisticsViewModelExtensions
    {
        public static IDisposable CreateSubscription(this StatisticsViewModel viewModel, IStore<State> store)
        {
            // The selector returns memory and format options as one tuple, so the handler always
            // formats with the options that match that memory.
            return store.ObserveState(state => (
                state.Memory, NumberFormatOptions: state.Preferences.ScientificNumberFormatOptions()
                )
            ).SubscribeForUI(state =>
                {
                    // Any exception from ExecuteScientificFunction becomes null. One failing
                    // function then disables only its own item and does not stop the loop.
                    double? Calculate(MemoryFunctionId id)
                    {
                        try
                        {
                            return state.Memory.ExecuteScientificFunction(id);
                        }
                        catch
                        {
                            // ignored
                        }

                        return null;
                    }

                    foreach (var itemViewModel in viewModel.ItemViewModels)
                    {
                        var value = Calculate(itemViewModel.MemoryFunctionId);
                        if (value != null)
                        {
                            // Invariant decimal text, kept apart from the display text that is
                            // formatted by the user's number options.
                            var numberAsInvariantString = DoubleFormatter.InvariantFormat(
                                value.Value,
                                Core.NumberBase.Decimal
                            );
                            // Format takes the options and returns a formatting function, which is
                            // then applied to the value.
                            var numberAsFormattedString = DoubleFormatter.Format(state.NumberFormatOptions)(value.Value);
                            itemViewModel.SetNumber(numberAsInvariantString, numberAsFormattedString);
                        }
                        else
                        {
                            itemViewModel.Disable();
                        }
                    }
                }
            );
        }
    }
}
