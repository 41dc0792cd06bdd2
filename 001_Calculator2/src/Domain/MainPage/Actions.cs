/*
 * Main page actions: one carries the new page mode, and two carry no data and open or close the
 * main menu.
 */
using Flux;
using JetBrains.Annotations;

namespace Calculator2.Domain.MainPage
{
    internal class UpdatePageModeAction : IReduxAction
    {
        public UpdatePageModeAction(PageMode pageMode) => PageMode = pageMode;

        public PageMode PageMode { get; }
    }

    internal class OpenMainMenuAction : IReduxAction
    {
    }

    internal class CloseMainMenuAction : IReduxAction
    {
    }
}
