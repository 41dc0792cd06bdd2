/*
 * Holds the text of the number being typed together with its parsed value and base, so digit entry
 * can be edited as text and then parsed again. Every edit, whether Append, Negate or Backspace,
 * builds new text and parses it through TryCopy. Text that does not parse leaves the original
 * instance in place, which callers detect by comparing Number.
 */
using System;

namespace Calculator2.Core
{
    internal sealed class NumberConstructor<T>
    {
        private NumberConstructor(string number, T value, NumberBase @base = NumberBase.Decimal)
        {
            Number = number;
            Value = value;
            Base = @base;
        }

        public T Value { get; }

        public string Number { get; }

        public NumberBase Base { get; }

        /// <summary>
        /// The entry text is produced from value by the dependencies' InvariantFormat in the given
        /// base.
        /// </summary>
        public static NumberConstructorFromDependencies<T> ANumberConstructor(T value, NumberBase @base = NumberBase.Decimal) =>
            new NumberConstructorFromDependencies<T>(dependencies => new NumberConstructor<T>(
                number: dependencies.InvariantFormat(value, @base),
                value: value,
                @base: @base));

        public static NumberConstructorFromDependencies<T> ANumberConstructor(NumberKey numberKey, NumberBase @base = NumberBase.Decimal) =>
            ANumberConstructor(numberKey.ValueSymbol(), @base);

        /// <summary>
        /// Throws ArgumentException when the text does not parse in the base; TryCopy turns this
        /// into "no change".
        /// </summary>
        public static NumberConstructorFromDependencies<T> ANumberConstructor(string number, NumberBase @base = NumberBase.Decimal) =>
            new NumberConstructorFromDependencies<T>(dependencies =>
            {
                if (!dependencies.TryParse(number, out T value, @base, null))
                {
                    throw new ArgumentException();
                }
                return new NumberConstructor<T>(
                    number: number,
                    value: value,
                    @base: @base);
            });

        public NumberConstructorFromDependencies<T> Append(NumberKey numberKey)
        {
            // For example, "0" followed by 7 gives "07", which is trimmed to "7", and "1E+0"
            // followed by 5 gives "1E+05", which is trimmed to "1E+5".
            var number = Number + numberKey.Symbol();
            return TryCopy(number.RemoveLeadingZero().RemoveLeadingZeroInExponent());
        }

        public NumberConstructorFromDependencies<T> Negate()
        {
            var number = Number.Negate();
            return TryCopy(number);
        }

        public NumberConstructorFromDependencies<T> Backspace(T defaultValue, out bool replacedWithDefault)
        {
            var number = Number.RemoveLast(out replacedWithDefault);
            // When removing the last character would leave no digits, the entry restarts from
            // defaultValue instead of the "0" text that RemoveLast returns.
            return replacedWithDefault
                ? ANumberConstructor(defaultValue, Base)
                : TryCopy(number);
        }

        public NumberConstructorFromDependencies<T> Copy(T value) => ANumberConstructor(value, Base);

        /// <summary>
        /// Keeps the value and reformats it in the new base.
        /// </summary>
        public NumberConstructorFromDependencies<T> Copy(NumberBase @base) => ANumberConstructor(Value, @base);

        private NumberConstructorFromDependencies<T> TryCopy(string number)
        {
            return new NumberConstructorFromDependencies<T>(dependencies =>
            {
                try
                {
                    return ANumberConstructor(number, Base)(dependencies);
                }
                catch (ArgumentException)
                {
                    return this;
                }
            });
        }
    }
}
