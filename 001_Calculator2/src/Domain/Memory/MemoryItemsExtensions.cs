/*
 * Turns stored memory items, which hold their numbers as strings, into typed values and runs
 * memory statistics over them for decimal, double and long calculators. Each item is parsed with
 * the matching parser. Items that fail to parse become unusable wrappers, and the function paths
 * drop them before the chosen function runs. The typed wrapper sequences are also exposed for
 * callers that need each source item next to its parsed value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calculator2.Core;
using Calculator2.Core.Decimal;
using Calculator2.Core.Double;
using Calculator2.Core.Financial;
using Calculator2.Core.Long;
using JetBrains.Annotations;

namespace Calculator2.Domain.Memory
{
    internal static class MemoryItemsExtensions
    {
        /// <summary>
        /// Unlike the double and long variants, this is not an extension method. It captures the
        /// interest rate and returns a function, because the financial function table is built from
        /// that rate.
        /// </summary>
        [NotNull]
        public static Func<IEnumerable<MemoryItem>, MemoryFunctionId, decimal?> ExecuteFinancialFunction(
            [NotNull] InterestRate interestRate) =>
            (memoryItems, functionId) =>
            {
                // Items that fail to parse are left out. With three items of which one fails,
                // Count sees two values.
                var values = memoryItems.ToValues<decimal>(DecimalParser.TryParse);
                var memoryFunctions = FinancialMemoryConfiguration.GetMemoryFunction(interestRate);
                var function = memoryFunctions(functionId);
                return function(values);
            };

        [CanBeNull]
        public static double? ExecuteScientificFunction([NotNull] this IEnumerable<MemoryItem> memoryItems,
            MemoryFunctionId functionId)
        {
            var values = memoryItems.ToValues<double>(DoubleParser.TryParse);

            var memoryFunctions = ScientificMemoryConfiguration.GetMemoryFunction();
            var function = memoryFunctions(functionId);
            return function(values);
        }

        [CanBeNull]
        public static long? ExecuteLongFunction([NotNull] this IEnumerable<MemoryItem> memoryItems,
            MemoryFunctionId functionId)
        {
            var values = memoryItems.ToValues<long>(LongParser.TryParse);

            var memoryFunctions = LongMemoryConfiguration.GetMemoryFunction();
            var function = memoryFunctions(functionId);
            return function(values);
        }

        /// <summary>
        /// Lazy: parsing runs each time the result is enumerated, not when ToValues is called.
        /// </summary>
        [NotNull]
        private static IEnumerable<T> ToValues<T>([NotNull] this IEnumerable<MemoryItem> memoryItems,
            [NotNull] TryParse<T> tryParse)
            where T : IComparable<T> => memoryItems
            .ToValueMemoryItems(tryParse)
            .Where(x => x.IsUseable)
            .Select(x => x.Value);

        [NotNull]
        public static IEnumerable<ValueMemoryItem<decimal>> ToDecimalMemoryItems(
            [NotNull] this IEnumerable<MemoryItem> memoryItems) =>
            memoryItems.ToValueMemoryItems<decimal>(DecimalParser.TryParse);

        [NotNull]
        public static IEnumerable<ValueMemoryItem<double>> ToDoubleMemoryItems(
            [NotNull] this IEnumerable<MemoryItem> memoryItems) =>
            memoryItems.ToValueMemoryItems<double>(DoubleParser.TryParse);

        [NotNull]
        public static IEnumerable<ValueMemoryItem<long>> ToLongMemoryItems([NotNull] this IEnumerable<MemoryItem> memoryItems) =>
            memoryItems.ToValueMemoryItems<long>(LongParser.TryParse);

        /// <summary>
        /// Keeps the order and count of the input. Every item yields exactly one wrapper: usable
        /// with its parsed value, or unusable with only its source item.
        /// </summary>
        [NotNull]
        public static IEnumerable<ValueMemoryItem<T>> ToValueMemoryItems<T>(
            [NotNull] this IEnumerable<MemoryItem> memoryItems, [NotNull] TryParse<T> tryParse) where T : IComparable<T> =>
            memoryItems.Select(memoryItem =>
                tryParse(memoryItem.Number, out T value) ? new ValueMemoryItem<T>(value, memoryItem) : ValueMemoryItem<T>.UnuseableItem(memoryItem));
    }
}
