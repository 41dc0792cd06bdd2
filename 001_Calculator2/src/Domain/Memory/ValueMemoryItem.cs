/*
 * Pairs a memory item with its parsed value, or marks it unusable when parsing failed, and orders
 * such pairs for sorting.
 */
using System;
using JetBrains.Annotations;

namespace Calculator2.Domain.Memory
{
    internal class ValueMemoryItem<T> : IComparable<ValueMemoryItem<T>> where T : IComparable<T>
    {
        public ValueMemoryItem(T value, [NotNull] MemoryItem memoryItem)
        {
            IsUseable = true;
            Value = value;
            MemoryItem = memoryItem;
        }

        private ValueMemoryItem([NotNull] MemoryItem memoryItem) => MemoryItem = memoryItem;

        public bool IsUseable { get; }

        [CanBeNull]
        public T Value { get; }

        [NotNull]
        public MemoryItem MemoryItem { get; }

        /// <summary>
        /// Usable items sort before unusable ones, and unusable ones compare equal to each other.
        /// So in an ascending sort, entries that failed to parse come last, and usable ones follow
        /// the value's own CompareTo.
        /// </summary>
        public int CompareTo(ValueMemoryItem<T> other)
        {
            if (!IsUseable && !other.IsUseable) return 0;
            if (IsUseable && !other.IsUseable) return -1;
            if (!IsUseable && other.IsUseable) return 1;

            return Value.CompareTo(other.Value);
        }

        [NotNull]
        public static ValueMemoryItem<T> UnuseableItem([NotNull] MemoryItem memoryItem) =>
            new ValueMemoryItem<T>(memoryItem);
    }
}
