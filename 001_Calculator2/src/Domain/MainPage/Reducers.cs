/*
 * Maps each main-page action to a MainPageModel. A page-mode update replaces the mode, the open
 * and close actions set the menu flag, and any other action returns the same model instance.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;

namespace Calculator2.Domain.MainPage
{
    [SuppressMessage("ReSharper", "ParameterHidesMember")]
    internal static class Reducers
    {
        /// <summary>
        /// The model is never changed in place, so a caller that discards the result loses the
        /// update.
        /// </summary>
        [MustUseReturnValue]
        [NotNull]
        public static MainPageModel Reduce([NotNull] MainPageModel model, [NotNull] Flux.IReduxAction action) =>

            action switch
            {
                UpdatePageModeAction updatePageModeAction => model.WithPageMode(updatePageModeAction.PageMode),
                OpenMainMenuAction _ => model.WithMainMenuOpen(true),
                CloseMainMenuAction _ => model.WithMainMenuOpen(false),
                _ => model
            };
    }
}
