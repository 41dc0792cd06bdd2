/*
 * Builds the info message shown for a locked product. The title and description come from the
 * resource loader for that product id, and the button label comes from a fixed resource key.
 */
namespace Calculator2.Domain.Products
{
    using Calculator2.Domain.Messaging;
    using Calculator2.Views.Messaging;
    using Calculator2.Views.Resources;
    using Flux;
    using System.Text;

    internal static class ProductIdMessagingExtensions
    {
        public static ShowInfoMessageAction CreateGetMoreFeatureMessage(
            this ProductId productId,
            IResourceLoader resourceLoader,
            IDispatcher dispatcher)
        {
            return new ShowInfoMessageAction(
                resourceLoader.GetProductTitle(productId),
                resourceLoader.GetProductDescription(productId),
                new MessageButtonViewModel(
                    resourceLoader.GetString(Domain.Resources.ResourceKey.MessageViewGetMoreFeatures),
                    () => dispatcher.Dispatch(
                        new Navigation.NavigateToPageAction(Navigation.Page.Products))));
        }
    }
}
