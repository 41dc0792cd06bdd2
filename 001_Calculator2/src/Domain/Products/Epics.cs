/*
 * Provides an epic that watches for loaded calculators. For a calculator the user is not entitled
 * to, it emits a get-more-features info message for the product that unlocks it.
 */
namespace Calculator2.Domain.Products
{
    using Flux;
    using Calculator2.Domain.Calculator;
    using Calculator2.Domain.CalculatorPage;
    using System.Collections.Generic;
    using System.Reactive.Linq;
    using Calculator2.Domain.Messaging;
    using Calculator2.Views.Resources;

    internal static class Epics
    {
        /// <summary>
        /// Only Currency and Financial map to a product; an unentitled calculator outside these
        /// keys makes the indexer throw.
        /// </summary>
        private static readonly Dictionary<Calculator, ProductId> ProductIdsByCalculator =
            new Dictionary<Calculator, ProductId>
            {
                [Calculator.Currency] = ProductId.Currency,
                [Calculator.Financial] = ProductId.Financial
            };

        public static ChangeEpic<State> ShowUpgradeMessageOnNavigationEpic(
            IDispatcher dispatcher,
            IResourceLoader resourceLoader)
        {
            return (actionsObservable, stateObservable) =>
                actionsObservable
                    .OfType<CalculatorLoadedAction>()
                    .Select(action => action.Calculator)
                    .WithLatestFrom(
                        stateObservable,
                        (calculator, state) => new { Calculator = calculator, IsUserEntitledToCalculator = state.IsUserEntitledToCalculator(calculator) })
                    .Where(x => !x.IsUserEntitledToCalculator)
                    .Select(x => ProductIdsByCalculator[x.Calculator])
                    .Select(productId => productId.CreateGetMoreFeatureMessage(resourceLoader, dispatcher));
        }
    }
}
