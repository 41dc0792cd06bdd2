/*
 * Holds four number-display settings as an immutable value that compares by content. Each With
 * method builds a new instance that changes only the named setting and copies the other three, so
 * no existing value is ever changed.
 */
using System;

namespace Calculator2.Core
{
    public readonly struct NumberFormatOptions : IEquatable<NumberFormatOptions>
    {
        public NumberFormatOptions(
            bool isDigitGroupingOn = false, 
            NumberFormat numberFormat = NumberFormat.Automatic,
            int numberOfDecimalPlaces = 0, 
            bool removeTrailingZeros = false
            )
        {
            IsDigitGroupingOn = isDigitGroupingOn;
            NumberFormat = numberFormat;
            // The count is stored exactly as passed, with no range check, so even a negative value
            // is kept.
            NumberOfDecimalPlaces = numberOfDecimalPlaces;
            RemoveTrailingZeros = removeTrailingZeros;
        }

        public bool IsDigitGroupingOn { get; }
        public NumberFormat NumberFormat { get; }
        public int NumberOfDecimalPlaces { get; }
        public bool RemoveTrailingZeros { get; }


        public override bool Equals(object? obj)
        {
            // A null or any object of another type falls through to false.
            if (obj is NumberFormatOptions that) 
                return this.Equals(that);
            return false;
        }

        /// <summary>
        /// Two options are equal only when all four settings match, so settings differing just in 2
        /// versus 3 decimal places compare unequal.
        /// </summary>
        public bool Equals(NumberFormatOptions other) =>
            (IsDigitGroupingOn, NumberFormat, NumberOfDecimalPlaces, RemoveTrailingZeros) == 
            (other.IsDigitGroupingOn, other.NumberFormat, other.NumberOfDecimalPlaces, other.RemoveTrailingZeros);

        /// <summary>
        /// The hash uses the same four-value tuple as Equals, so equal options always hash alike
        /// and work as dictionary keys.
        /// </summary>
        public override int GetHashCode() =>
            (IsDigitGroupingOn, NumberFormat, NumberOfDecimalPlaces, RemoveTrailingZeros).GetHashCode();

        public NumberFormatOptions WithDigitGrouping(bool digitGrouping) =>
            new NumberFormatOptions(digitGrouping, NumberFormat, NumberOfDecimalPlaces, RemoveTrailingZeros);


        public NumberFormatOptions WithNumberFormat(NumberFormat numberFormat) =>
            new NumberFormatOptions(IsDigitGroupingOn, numberFormat, NumberOfDecimalPlaces, RemoveTrailingZeros);


        /// <summary>
        /// For example, new NumberFormatOptions().WithNumberOfDecimalPlaces(2) gives grouping off,
        /// Automatic format, 2 places and trailing zeros kept.
        /// </summary>
        public NumberFormatOptions WithNumberOfDecimalPlaces(int numberOfDecimalPlaces) =>
            new NumberFormatOptions(IsDigitGroupingOn, NumberFormat, numberOfDecimalPlaces, RemoveTrailingZeros);

        public NumberFormatOptions WithRemoveTrailingZeros(bool removeTrailingZeros) =>
            new NumberFormatOptions(IsDigitGroupingOn, NumberFormat, NumberOfDecimalPlaces, removeTrailingZeros);
    }
}
