/*
 * Keeps the favourite-conversions list in step with the store. One subscription rebuilds the item
 * list whenever the favourites or the rates change. It reuses item view models for conversions
 * already shown, then refreshes every item's text. A second subscription fires only on changes and
 * refreshes just the texts when the rates or their last-updated time change. Disposing the
 * returned composite ends both subscriptions.
 */
using System;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows.Input;
using Flux;
using Calculator2.Common;
using Calculator2.Domain;
using Calculator2.Domain.CurrencyConverter;
using Calculator2.Domain.ExchangeRates;
using Calculator2.Domain.FavouriteCurrencyConversions;

namespace Calculator2.Views.MainPage.Calculators.Currency.Favourites
{
    public class FavouriteCurrencyConversionsViewModel
    {
        /// <summary>
        /// An observable collection, so the UI sees the inserts and removals made through
        /// UpdateFrom.
        /// </summary>
        public ObservableCollection<FavouriteCurrencyConversionViewModel> ItemViewModels { get; } =
            new ObservableCollection<FavouriteCurrencyConversionViewModel>();

        internal FavouriteCurrencyConversionsViewModel()
        {
            // The callback receives the domain conversion, not the item view model.
            SelectCommand = new RelayCommand<FavouriteCurrencyConversionViewModel>(vm => { OnSelect(vm.CurrencyConversion); });
        }

        internal Action<CurrencyConversion> OnSelect { get; set; }

        public ICommand SelectCommand { get; }
    }

    internal static class FavouriteCurrencyConversionsViewModelExtensions
    {
        public static IDisposable CreateSubscription(this FavouriteCurrencyConversionsViewModel viewModel, IStore<State> store,
            IDispatcher dispatcher)
        {
            return new CompositeDisposable(
                store
                    .ObserveState(state => new
                    {
                        state.FavouriteCurrencyConversionsModel,
                        state.ExchangeRates
                    })
                    .SubscribeForUI(state =>
                    {
                        var itemViewModels = state.FavouriteCurrencyConversionsModel
                            .Select(item =>
                            {
                                // Matching uses == on the conversion, so whether an item is reused
                                // depends on that type's equality.
                                var itemViewModel = viewModel.ItemViewModels.FirstOrDefault(x => x.CurrencyConversion == item);
                                if(itemViewModel == null)
                                {
                                    itemViewModel = new FavouriteCurrencyConversionViewModel(item);
                                    // OnDelete is wired only on newly created items; reused items
                                    // keep the callback they already have.
                                    itemViewModel.OnDelete = c =>
                                    {
                                        dispatcher.Dispatch(new DeleteFavouriteCurrencyConversionAction(c));
                                    };
                                }

                                return itemViewModel;
                            });

                        // ToArray runs the lazy Select once. Without it, every enumeration would
                        // repeat the lookup and could create fresh item view models.
                        viewModel.ItemViewModels.UpdateFrom(itemViewModels.ToArray());
                        // This runs after the list update, so newly added items get their text at
                        // once.
                        viewModel.UpdateConversions(new ConvertCurrency(state.ExchangeRates.Convert));
                    }),
                store.ObserveStateChanges(state => new
                    {
                        state.ExchangeRates,
                        state.ExchangeRates.LastUpdated
                    })
                    .SubscribeForUI(state =>
                    {
                        // Only the texts are refreshed here; the set of items is left to the first
                        // subscription.
                        viewModel.UpdateConversions(new ConvertCurrency(state.ExchangeRates.Convert));
                    }));
        }

        private static void UpdateConversions(this FavouriteCurrencyConversionsViewModel viewModel, ConvertCurrency convertCurrency)
        {
            // Items are updated in place, and each one raises its own change notification.
            foreach(var itemViewModel in viewModel.ItemViewModels)
            {
                itemViewModel.UpdateConversion(convertCurrency);
            }
        }
    }
}
