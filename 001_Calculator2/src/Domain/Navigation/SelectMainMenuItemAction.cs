/*
 * A Redux action that carries the raw identifier of the chosen main-menu item, which the
 * navigation epics match against.
 */
using Flux;

namespace Calculator2.Domain.Navigation
{
    internal class SelectMainMenuItemAction : IReduxAction
    {
        public SelectMainMenuItemAction(string identifier)
        {
            Identifier = identifier;
        }

        public string Identifier { get; }
    }
}
