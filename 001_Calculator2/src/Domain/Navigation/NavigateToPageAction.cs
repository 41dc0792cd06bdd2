/*
 * A Redux action that carries the Page to push onto the navigation history.
 */
using Flux;

namespace Calculator2.Domain.Navigation
{
    internal class NavigateToPageAction : IReduxAction
    {
        public NavigateToPageAction(Page page)
        {
            Page = page;
        }

        public Page Page { get; }
    }
}
