/*
 * Builds an action transformer that catches actions aimed at paid features. When the state shows
 * the user is not entitled to the feature, it returns a get-more-features info message in place of
 * the action. It checks calculator switches, navigation to History and exchange-rate updates; any
 * other action is returned unchanged.
 */
namespace Calculator2.Domain.Products
{
    using Flux;
    using Calculator2.Domain.Calculator;
    using Calculator2.Domain.Messaging;
    using Calculator2.Domain.Navigation;
    using Calculator2.Views.Resources;
    using System.Collections.Generic;

    internal static class ActionTransformers
    {
        /// <summary>
        /// Maps each paid page to the product that unlocks it. Only Currency and Financial are
        /// keys, so a lookup of any other page throws KeyNotFoundException.
        /// </summary>
        private static readonly IReadOnlyDictionary<Page, ProductId> ProductIdsByPage =
            new Dictionary<Page, ProductId>
        {
            [Page.Currency] = ProductId.Currency,
            [Page.Financial] = ProductId.Financial
        };

        public static TransformAction Transform(
            IResourceLoader resourceLoader,
            IDispatcher dispatcher)
        {
            return (action, state) =>
            {
                // Cases are tried in order and the first match wins. The when clauses let an
                // entitled user's actions fall through to default.
                switch (action)
                {
                    case CalculatorAction a when !state.IsUserEntitledToCalculator(a.Calculator):
                        return ProductIdsByPage[a.Calculator.ToPage()].CreateGetMoreFeatureMessage(
                            resourceLoader,
                            dispatcher);
                    case NavigateToPageAction a when a.Page == Page.History 
                        && !state.IsUserEntitledToCalculator(state.CurrentCalculator()):
                        return ProductIdsByPage[state.CurrentCalculator().ToPage()].CreateGetMoreFeatureMessage(
                            resourceLoader,
                            dispatcher);
                    case ExchangeRates.UpdateExchangeRatesAction _ when !state.IsUserEntitledToPage(Page.Currency):
                        return ProductId.Currency.CreateGetMoreFeatureMessage(resourceLoader, dispatcher);
                    default:
                        return action;
                }
            };
        }
    }
}
