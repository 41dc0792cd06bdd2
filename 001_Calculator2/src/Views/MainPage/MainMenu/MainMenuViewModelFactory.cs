/*
 * Builds the main menu view model, with localized item names and icons. The calculator and
 * converter pages come first, then a separator, then the Products, rate-and-review and user guide
 * entries. A Download for mobile entry is added when the configuration enables it. Menu open,
 * close and selection events are turned into actions sent through the dispatcher, so the view
 * model itself holds no navigation logic.
 */
using System.Collections.Generic;
using Calculator2.Domain;
using Calculator2.Domain.MainPage;
using Calculator2.Domain.Navigation;
using Calculator2.Domain.Resources;
using Calculator2.Views.Resources;
using Flux;

namespace Calculator2.Views.MainPage.MainMenu
{
    internal static class MainMenuViewModelFactory
    {
        public static MainMenuViewModel Create(IDispatcher dispatcher, IConfiguration configuration, IResourceLoader resourceLoader)
        {
            // The identifiers come from `Page` names, and `ExecuteItemSelected` and `SetLock`
            // match against them. The last two entries use plain strings and pass false for
            // `selectionEnabled`.
            var itemViewModels = new List<NavigationMenuItemViewModel>
            {
                new MainMenuItemViewModel(Page.Basic.ToString(), resourceLoader.GetString(ResourceKey.CalculatorShortNameBasic), NavigationMenuIcon.Basic),
                new MainMenuItemViewModel(Page.Financial.ToString(), resourceLoader.GetString(ResourceKey.CalculatorShortNameFinancial), NavigationMenuIcon.Financial),
                new MainMenuItemViewModel(Page.Programmer.ToString(), resourceLoader.GetString(ResourceKey.CalculatorShortNameProgrammer), NavigationMenuIcon.Programmer),
                new MainMenuItemViewModel(Page.Scientific.ToString(), resourceLoader.GetString(ResourceKey.CalculatorShortNameScientific), NavigationMenuIcon.Scientific),
                new MainMenuItemViewModel(Page.Currency.ToString(), resourceLoader.GetString(ResourceKey.ConverterShortNameCurrency), NavigationMenuIcon.Currency),
                new MainMenuItemViewModel(Page.Units.ToString(), resourceLoader.GetString(ResourceKey.ConverterShortNameUnits), NavigationMenuIcon.Units),
                new NavigationMenuItemSeparatorViewModel(),
                new MainMenuItemViewModel(Page.Products.ToString(), resourceLoader.GetString(ResourceKey.NavigationMenuProducts), NavigationMenuIcon.Products),
                new MainMenuItemViewModel("RateAndReview", resourceLoader.GetString(ResourceKey.NavigationMenuRateAndReview), NavigationMenuIcon.RateAndReview, false),
                new MainMenuItemViewModel("UserGuide", resourceLoader.GetString(ResourceKey.NavigationMenuUserGuide), NavigationMenuIcon.UserGuide, false)
            };

            if (configuration.IsDownloadForMobileEnabled)
            {
                var mainMenuItemViewModel = new MainMenuItemViewModel(Page.DownloadForMobile.ToString(), resourceLoader.GetString(ResourceKey.NavigationMenuDownloadForMobile), NavigationMenuIcon.DownloadForMobile);
                // Index 7 is the slot just after the separator (indices 0–5 are the calculators
                // and 6 is the separator). The new entry therefore comes before Products, which
                // moves to index 8.
                itemViewModels.Insert(7, mainMenuItemViewModel);
            }

            return new MainMenuViewModel
            {
                OnMenuItemSelect = id => dispatcher.Dispatch(new SelectMainMenuItemAction(id)),
                OnOpen = () => dispatcher.Dispatch(new OpenMainMenuAction()),
                OnClose = () => dispatcher.Dispatch(new CloseMainMenuAction()),
                ItemViewModels = itemViewModels
            };
        }
    }
}
