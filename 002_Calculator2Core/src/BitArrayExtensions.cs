/*
 * Converts a BitArray to a long by writing its bits as a '1'/'0' string, index 0 first and so most
 * significant, and parsing that string in base 2.
 */
using System;
using System.Collections;
using System.Linq;

namespace Calculator2.Core
{
    internal static class BitArrayExtensions
    {
        public static long ToLong(this BitArray bits) => Convert.ToInt64(new string(bits.ToCharArray()), 2);

        private static char[] ToCharArray(this IEnumerable bits) => 
            bits.Cast<bool>().Select(b => b ? '1' : '0').ToArray();
    }
}
