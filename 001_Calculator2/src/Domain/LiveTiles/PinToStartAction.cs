/*
 * Action with no data that triggers pinning the current calculator to Start.
 */
using Flux;

namespace Calculator2.Domain.LiveTiles
{
    internal class PinToStartAction : IReduxAction
    {

    }
}
