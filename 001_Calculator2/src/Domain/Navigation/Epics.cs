/*
 * Turns main-menu selections into follow-up actions. Each Epic watches the action stream for
 * SelectMainMenuItemAction and maps matching identifiers either to a page navigation or to an
 * OpenUrlAction. All three epics see every selection, so one identifier is handled by every epic
 * whose filter it passes.
 */
using System;
using System.Reactive.Linq;
using Calculator2.Domain.About;
using Calculator2.Domain.Resources;
using Calculator2.Views.Resources;
using Flux;

namespace Calculator2.Domain.Navigation
{
    internal static class Epics
    {
        /// <summary>
        /// These identifiers are compared to the menu identifier by exact string equality.
        /// UserGuideIdentifier also serves as the key into Config.Urls.
        /// </summary>
        private const string UserGuideIdentifier = "UserGuide";
        private const string RateAndReviewIdentifier = "RateAndReview";

        public static Epic NavigateOnMainMenuItemSelected()
        {
            // Only identifiers that parse as a Page member pass the filter, which keeps the
            // Enum.Parse that follows from throwing. For example, an identifier equal to a Page
            // member's name yields a NavigateToPageAction for that page.
            return new Epic(
                actionsObservable => actionsObservable
                                     .OfType<SelectMainMenuItemAction>()
                                     .Select(action => action.Identifier)
                                     .Where(identifier => Enum.TryParse(identifier, out Page _))
                                     .Select(identifier => (Page)Enum.Parse(typeof(Page), identifier))
                                     .Select(page => new NavigateToPageAction(page)));
        }

        public static Epic OpenUserGuide()
        {
            return new Epic(
                actionsObservable => actionsObservable
                                     .OfType<SelectMainMenuItemAction>()
                                     .Select(action => action.Identifier)
                                     .Where(identifier => identifier == UserGuideIdentifier)
                                     .Select(_ => new OpenUrlAction(Config.Urls[UserGuideIdentifier])));
        }

        public static Epic RateAndReview(IResourceLoader resourceLoader)
        {
            // The target address is read from resources on each selection rather than from
            // Config.Urls.
            return new Epic(
                actionsObservable => actionsObservable
                                     .OfType<SelectMainMenuItemAction>()
                                     .Select(action => action.Identifier)
                                     .Where(identifier => identifier == RateAndReviewIdentifier)
                                     .Select(_ => new OpenUrlAction(resourceLoader.GetString(ResourceKey.RateAndReviewUri))));
        }
    }
}
