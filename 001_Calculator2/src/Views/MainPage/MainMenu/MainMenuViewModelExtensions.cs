/*
 * Keeps a main menu view model in step with the store. It observes the current root page and the
 * user's entitlement to the Financial and Currency calculators, and returns one disposable that
 * ends all three subscriptions together. A missing entitlement marks the matching menu item as
 * locked.
 */
using System;
using System.Linq;
using System.Reactive.Disposables;
using Calculator2.Domain;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.Navigation;
using Calculator2.Domain.Products;
using Flux;

namespace Calculator2.Views.MainPage.MainMenu
{
    internal static class MainMenuViewModelExtensions
    {
        public static IDisposable CreateSubscription(this MainMenuViewModel viewModel, IStore<State> store)
        {
            return new CompositeDisposable(
                store.ObserveState(state => state.CurrentRootPage())
                     .SubscribeForUI(page => viewModel.SelectedPage = page),
                store.ObserveState(state => state.ProductsModel.IsUserEntitledToCalculator(Calculator.Financial))
                     .SubscribeForUI(value => SetLock(viewModel, Calculator.Financial, !value)),
                store.ObserveState(state => state.ProductsModel.IsUserEntitledToCalculator(Calculator.Currency))
                     .SubscribeForUI(value => SetLock(viewModel, Calculator.Currency, !value)));
        }

        private static void SetLock(this MainMenuViewModel viewModel, Calculator calculator, bool locked)
        {
            // Finds the item whose identifier equals the calculator's enum name, for example
            // "Financial". `First` throws if no such item exists, so `ItemViewModels` must already
            // be filled and must contain that identifier when a value arrives.
            viewModel.ItemViewModels.OfType<MainMenuItemViewModel>().First(vm => vm.Identifier == calculator.ToString()).IsLocked = locked;
        }
    }
}
