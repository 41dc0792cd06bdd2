/*
 * Maps each number base to its radix, for example Hexadecimal to 16. A base missing from the map
 * makes Value throw KeyNotFoundException.
 */
using System.Collections.Generic;

namespace Calculator2.Core
{
    internal static class ProgrammerBaseExtensions
    {
        private static readonly IDictionary<NumberBase, byte> ProgrammerBaseValueDictionary = new Dictionary<NumberBase, byte>
        {
            [NumberBase.Decimal] = 10,
            [NumberBase.Hexadecimal] = 16,
            [NumberBase.Octal] = 8,
            [NumberBase.Binary] = 2,
        };

        public static byte Value(this NumberBase @base) => ProgrammerBaseValueDictionary[@base];
    }
}
