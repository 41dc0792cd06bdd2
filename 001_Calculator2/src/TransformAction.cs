/*
 * Delegate that maps an action and the current State to another action.
 */
using Calculator2.Domain;
using Flux;

namespace Calculator2
{
    delegate IReduxAction TransformAction(IReduxAction action, State state);
}
