/*
 * Computes the next memory list from an action. Memory plus adds the current number, memory minus
 * adds its negated form, load appends saved items, and delete removes one item or clears all. Sort
 * reorders the list using the number type of the calculator carried by the action.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Calculator2.Domain.Calculator;
using Flux;
using JetBrains.Annotations;

namespace Calculator2.Domain.Memory
{
    [SuppressMessage("ReSharper", "ParameterHidesMember")]
    internal static class Reducers
    {
        /// <summary>
        /// Sorting dispatches on NumberType, so items are compared as doubles, decimals or longs.
        /// Any other number type throws ArgumentOutOfRangeException, so a new calculator number
        /// type needs a branch here.
        /// </summary>
        [NotNull]
        public static ImmutableList<MemoryItem> Reduce([NotNull] ImmutableList<MemoryItem> model,
            [NotNull] IReduxAction action, [NotNull] string number, [NotNull] string negatedNumber) =>

            action switch
            {
                LoadMemoryAction loadMemoryAction => model.AddRange(loadMemoryAction.MemoryItems),
                MemoryPlusAction _ => model.Add(new MemoryItem(number)),
                MemoryMinusAction _ => model.Add(new MemoryItem(negatedNumber)),
                DeleteMemoryItemAction deleteMemoryItemAction => model.Remove(deleteMemoryItemAction.MemoryItem),
                DeleteMemoryAction _ => model.Clear(),
                SortMemoryAction sortMemoryAction => sortMemoryAction.Calculator.NumberType() == typeof(double) ? model.SortDoubleMemory(sortMemoryAction.AscendingOrder) :
                    sortMemoryAction.Calculator.NumberType() == typeof(decimal) ? model.SortDecimalMemory(sortMemoryAction.AscendingOrder) :
                    sortMemoryAction.Calculator.NumberType() == typeof(long) ? model.SortLongMemory(sortMemoryAction.AscendingOrder) :
                    throw new ArgumentOutOfRangeException(),
                _ => model
            };
    }
}
