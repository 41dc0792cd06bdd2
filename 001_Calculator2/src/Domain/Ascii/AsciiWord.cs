using System;

namespace Calculator2.Domain.Ascii
{
    /// <summary>
    /// Text typed in the ASCII box, packed into a number one byte per character, the first
    /// character most significant.
    /// </summary>
    internal sealed class AsciiWord
    {
        private const int MaxLength = sizeof(long);

        private readonly string _text;

        private AsciiWord(string text)
        {
            _text = text ?? string.Empty;
        }

        public static AsciiWord From(string text) => new AsciiWord(text);

        /// <summary>
        /// The placeholder shown for a non-printable byte reads back as zero. Throws
        /// ArgumentException for more than eight characters or a character that is not printable
        /// ASCII.
        /// </summary>
        public long ToLong()
        {
            if (_text.Length > MaxLength)
            {
                throw new ArgumentException($"At most {MaxLength} characters fit in a word.");
            }

            long value = 0;
            foreach (var character in _text)
            {
                if (character != AsciiKey.NonPrintablePlaceholder && !AsciiKey.IsPrintable(character))
                {
                    throw new ArgumentException($"'{character}' is not a printable ASCII character.");
                }

                value = (value << 8) | (character == AsciiKey.NonPrintablePlaceholder ? 0 : (long) character);
            }

            return value;
        }
    }
}
