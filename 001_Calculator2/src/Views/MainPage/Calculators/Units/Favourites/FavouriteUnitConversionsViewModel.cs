/*
 * Shows the favourite unit conversions as a list of item view models kept in step with the store.
 * On each store emission of the favourites together with the number format options, it rebuilds
 * the item list. An existing item is reused where it still matches and a new one is created
 * otherwise. Selecting an item reports its UnitConversion through OnSelect, and deleting one
 * dispatches a delete action for it.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive.Disposables;
using Calculator2.Common;
using Calculator2.Domain;
using Calculator2.Domain.FavouriteUnitConversions;
using Calculator2.Domain.UnitConverter;
using Calculator2.Views.Resources;
using Flux;
using System.Linq;
using System.Windows.Input;

namespace Calculator2.Views.MainPage.Calculators.Units.Favourites
{
    public class FavouriteUnitConversionsViewModel
    {
        public ObservableCollection<FavouriteUnitConversionViewModel> ItemViewModels { get; } =
            new ObservableCollection<FavouriteUnitConversionViewModel>();

        internal FavouriteUnitConversionsViewModel()
        {
            // The command passes the chosen item's UnitConversion to OnSelect, which must be
            // assigned before the command runs.
            SelectCommand = new RelayCommand<FavouriteUnitConversionViewModel>(vm => OnSelect(vm.UnitConversion));
        }

        internal Action<UnitConversion> OnSelect { get; set; }
        public ICommand SelectCommand { get; }
    }

    internal static class FavouriteUnitConversionsViewModelExtensions
    {
        public static IDisposable CreateSubscription(
            this FavouriteUnitConversionsViewModel viewModel,
            IStore<State> store,
            IDispatcher dispatcher,
            IResourceLoader resourceLoader)
        {
            return store.ObserveState(state => (
                    state.FavouriteUnitConversionsModel,
                    NumberFormatOptions: state.Preferences.ScientificNumberFormatOptions()
                )
            ).SubscribeForUI(state =>
                {
                    // The projection is lazy. ToArray below runs it in full before UpdateFrom
                    // touches ItemViewModels, so every lookup searches the old items.
                    var viewModels = state.FavouriteUnitConversionsModel.Select(item =>
                    {
                        // An item is reused only while its conversion text is unchanged, so a
                        // change to the number format options shows the conversion afresh.
                        var conversion = item.Conversion(state.NumberFormatOptions);
                        // A match needs both the same UnitConversion and the same conversion text.
                        var itemViewModel = viewModel.ItemViewModels.FirstOrDefault(x => x.UnitConversion == item && x.Conversion == conversion);
                        if (itemViewModel == null)
                        {
                            // A new item gets its display name from the resource loader. Its
                            // delete callback dispatches DeleteFavouriteUnitConversionAction for
                            // the conversion it receives.
                            itemViewModel = new FavouriteUnitConversionViewModel
                            {
                                ConversionName = item.ConstructConversionName(resourceLoader),
                                Conversion = conversion,
                                UnitConversion = item,
                                OnDelete = u => dispatcher.Dispatch(new DeleteFavouriteUnitConversionAction(u))
                            };
                        }
                        return itemViewModel;
                    });

                    // Hands the complete new list, in the model's order, to UpdateFrom.
                    viewModel.ItemViewModels.UpdateFrom(viewModels.ToArray());
                }
            );
        }
    }

    /// <summary>
    /// One favourite conversion row. DeleteCommand passes the row's own UnitConversion to OnDelete.
    /// </summary>
    public class FavouriteUnitConversionViewModel
    {
        internal FavouriteUnitConversionViewModel()
        {
            DeleteCommand = new RelayCommand(() => OnDelete(UnitConversion));
        }

        internal UnitConversion UnitConversion { get; set; }
        internal Action<UnitConversion> OnDelete { get; set; }

        public string ConversionName { get; internal set; }
        public string Conversion { get; internal set; }
        public ICommand DeleteCommand { get; }
    }
}
