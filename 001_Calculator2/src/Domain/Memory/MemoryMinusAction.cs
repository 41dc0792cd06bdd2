/*
 * A Redux action with no payload, so handlers act on its type alone.
 */
using Flux;

namespace Calculator2.Domain.Memory
{
    internal class MemoryMinusAction : IReduxAction
    {
        public MemoryMinusAction()
        { }
    }
}
