/*
 * Keeps navigation history as an immutable stack whose top is the current page. Navigating or
 * going back returns a new stack, and any other action returns the same instance.
 */
using System.Collections.Immutable;
using Flux;

namespace Calculator2.Domain.Navigation
{
    internal static class Reducers
    {
        public static ImmutableStack<Page> Reduce(ImmutableStack<Page> model, IReduxAction action)
        {
            switch (action)
            {
                case NavigateToPageAction a:
                    return model.Push(a.Page);
                case GoBackAction _:
                    // Popping an empty stack throws InvalidOperationException.
                    return model.Pop();
                default:
                    return model;
            }
        }
    }
}
