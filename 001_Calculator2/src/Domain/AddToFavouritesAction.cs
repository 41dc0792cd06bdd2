/*
 * An action with no payload; only its type carries meaning.
 */
using Flux;

namespace Calculator2.Domain
{
    internal class AddToFavouritesAction : IReduxAction
    {
    }
}
