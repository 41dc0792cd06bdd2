/*
 * A Redux action that carries one MemoryItem reference, exactly as passed to the constructor.
 */
using Flux;

namespace Calculator2.Domain.Memory
{
    internal class DeleteMemoryItemAction : IReduxAction
    {
        public DeleteMemoryItemAction(MemoryItem memoryItem)
        {
            MemoryItem = memoryItem;
        }

        public MemoryItem MemoryItem { get; }
    }
}
