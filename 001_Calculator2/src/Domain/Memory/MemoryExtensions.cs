/*
 * Sorts calculator memory by numeric value rather than by stored text. Each public method wraps
 * the items as double, decimal or long values and sorts them with one shared generic routine. It
 * then maps the result back to the original MemoryItem objects in a new immutable list, so the
 * input list is never changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Calculator2.Domain.Memory
{
    internal static class MemoryExtensions
    {
        public static ImmutableList<MemoryItem> SortDoubleMemory(this ImmutableList<MemoryItem> memoryItems, bool ascendingOrder)
        {
            return ImmutableList.CreateRange(memoryItems
                                             .ToDoubleMemoryItems()
                                             .SortMemory(ascendingOrder)
                                             .Select(x => x.MemoryItem));
        }

        public static ImmutableList<MemoryItem> SortDecimalMemory(this ImmutableList<MemoryItem> memoryItems, bool ascendingOrder)
        {
            return ImmutableList.CreateRange(memoryItems
                                             .ToDecimalMemoryItems()
                                             .SortMemory(ascendingOrder)
                                             .Select(x => x.MemoryItem));
        }
        
        public static ImmutableList<MemoryItem> SortLongMemory(this ImmutableList<MemoryItem> memoryItems, bool ascendingOrder)
        {
            return ImmutableList.CreateRange(memoryItems
                                             .ToLongMemoryItems()
                                             .SortMemory(ascendingOrder)
                                             .Select(x => x.MemoryItem));
        }
        
        /// <summary>
        /// Copies the items into a list so the sort never touches the source, orders them by the
        /// wrapper's own comparison, then reverses for descending order. For example, 3, 1, 2 sorts
        /// to 1, 2, 3 and comes back as 3, 2, 1 when ascendingOrder is false. List.Sort is not
        /// stable, so items with equal values may end up in any order.
        /// </summary>
        private static IEnumerable<ValueMemoryItem<T>> SortMemory<T>(this IEnumerable<ValueMemoryItem<T>> memoryItems, bool ascendingOrder) where T : IComparable<T>
        {
            var sortedItems = memoryItems.ToList();
            sortedItems.Sort();

            if (!ascendingOrder)
            {
                sortedItems.Reverse();
            }

            return sortedItems;
        }
    }
}
