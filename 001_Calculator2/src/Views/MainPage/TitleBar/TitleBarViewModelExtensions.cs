/*
 * Connects a title bar view model to the store. The top page of the navigation stack sets the
 * title and which page-specific buttons are shown. Other subscriptions follow whether the current
 * page is a calculator, the page mode, the exchange-rate fetch status and the preferred angle
 * mode. All of them are returned as one disposable.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using Calculator2.Common;
using Calculator2.Core.Scientific;
using Calculator2.Domain;
using Calculator2.Domain.MainPage;
using Calculator2.Domain.Navigation;
using Calculator2.Domain.Resources;
using Calculator2.Views.Resources;
using Flux;

namespace Calculator2.Views.MainPage.TitleBar
{
    internal static class TitleBarViewModelExtensions
    {
        public static IDisposable CreateSubscription(this TitleBarViewModel viewModel, IStore<State> store, IResourceLoader resourceLoader)
        {
            return new CompositeDisposable(
                store.ObserveState(state => state.NavigationModel.Peek()).SubscribeForUI(page =>
                {
                    // The dictionary indexer throws for a page that has no entry in `PageTitles`,
                    // so every page that can be on top of the navigation stack needs a title key.
                    viewModel.Title = resourceLoader.GetString(PageTitles[page]);
                    // Update-rates appears only on the Currency page and angle mode only on the
                    // Scientific page. Every other page hides both buttons.
                    viewModel.IsUpdateRatesButtonVisible = page == Page.Currency;
                    viewModel.IsAngleModeButtonVisible = page == Page.Scientific;
                }),
                store.ObserveState(m => m.CurrentPage().IsACalculator())
                    .SubscribeForUI(value => viewModel.IsCommandBarVisible = value),
                store.ObserveState(m => m.MainPageModel.PageMode)
                    .SubscribeForUI(pageMode => viewModel.IsHistoryButtonVisible = pageMode == PageMode.Compact),
                store.ObserveState(state => state.ExchangeRates.Status).SubscribeForUI(status => viewModel.IsUpdateRatesEnabled = status != AsyncTaskStatus.Pending),
                store.ObserveState(state => state.Preferences.AngleMode).SubscribeForUI(angleMode => viewModel.AngleMode = angleMode));
        }

        /// <summary>
        /// Maps each titled page to its localized title resource. The six calculator and converter
        /// pages reuse the short names from the main menu.
        /// </summary>
        private static readonly Dictionary<Page, ResourceKey> PageTitles = new Dictionary<Page, ResourceKey>
        {
            { Page.Basic, ResourceKey.CalculatorShortNameBasic },
            { Page.Financial, ResourceKey.CalculatorShortNameFinancial },
            { Page.Programmer, ResourceKey.CalculatorShortNameProgrammer },
            { Page.Scientific, ResourceKey.CalculatorShortNameScientific },
            { Page.Currency, ResourceKey.ConverterShortNameCurrency },
            { Page.Units, ResourceKey.ConverterShortNameUnits },
            { Page.Products, ResourceKey.TitleProducts },
            { Page.DownloadForMobile, ResourceKey.TitleDownloadForMobile },
            { Page.Settings, ResourceKey.TitleSettings },
            { Page.About, ResourceKey.TitleAbout },
            { Page.History, ResourceKey.TitleHistory }
        };
    }
}
