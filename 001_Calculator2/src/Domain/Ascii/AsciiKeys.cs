using System.Collections.Generic;
using System.Linq;
using Calculator2.Core;

namespace Calculator2.Domain.Ascii
{
    /// <summary>
    /// One byte as a key of the ASCII panel. Bytes outside printable ASCII show as a placeholder.
    /// </summary>
    internal sealed class AsciiKey
    {
        internal const char NonPrintablePlaceholder = '\u00B7';

        public AsciiKey(byte value)
        {
            Value = value;
        }

        public byte Value { get; }

        public static bool IsPrintable(int value) => value >= 0x20 && value <= 0x7E;

        public char DisplayCharacter => IsPrintable(Value) ? (char) Value : NonPrintablePlaceholder;

        public string Character => DisplayCharacter.ToString();

        /// <summary>
        /// The two-hex-digit key of this byte; the pair keys run from ZeroZero to FF in value order.
        /// </summary>
        public NumberKey NumberKey => NumberKey.ZeroZero + Value;
    }

    internal static class AsciiKeys
    {
        /// <summary>
        /// The keys of the printable ASCII characters, from space to tilde.
        /// </summary>
        public static readonly IReadOnlyList<AsciiKey> All =
            Enumerable.Range(0x20, 0x7F - 0x20).Select(b => new AsciiKey((byte) b)).ToList();

        public static AsciiKey AsciiKey(byte value) => new AsciiKey(value);
    }
}
