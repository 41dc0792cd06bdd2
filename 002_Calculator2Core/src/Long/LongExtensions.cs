/*
 * Converts a long to a 64-entry BitArray, most significant bit first, and flips one bit by
 * mirroring its index.
 */
using System;
using System.Collections;
using System.Linq;

namespace Calculator2.Core.Long
{
    internal static class LongExtensions
    {
        /// <summary>
        /// Negative values come out of Convert.ToString as 64 two's-complement digits; shorter
        /// positive ones are zero-padded to 64.
        /// </summary>
        public static BitArray ToBitArray(this long argument) =>
            new BitArray(Convert.ToString(argument, 2).PadLeft(64, '0').ToCharArray().Select(c => c == '1').ToArray());

        public static long ToggleBit(this long argument, int bitIndex)
        {
            var bitArray = argument.ToBitArray();
            // reverse ordering of the bit array
            var reversedIndex = 63 - bitIndex;
            // For example, bitIndex 0, the least significant bit, is entry 63.
            bitArray.Set(reversedIndex, !bitArray[reversedIndex]);
            return bitArray.ToLong();
        }
    }
}
