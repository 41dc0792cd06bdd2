/*
 * A Redux action carrying a sequence of memory items, stored as given without being materialized,
 * so handlers enumerate whatever was passed.
 */
using System.Collections.Generic;
using Flux;

namespace Calculator2.Domain.Memory
{
    internal class LoadMemoryAction : IReduxAction
    {
        public LoadMemoryAction(IEnumerable<MemoryItem> memoryItems)
        {
            MemoryItems = memoryItems;
        }

        public IEnumerable<MemoryItem> MemoryItems { get; }
    }
}
