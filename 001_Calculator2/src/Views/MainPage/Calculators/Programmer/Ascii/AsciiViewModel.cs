/*
 * Keeps the ASCII text box and the programmer calculator value in step in both directions. The
 * subscription turns each stored value into an AsciiWord string. TextChanged turns typed text back
 * into a long and hands it to OnTextChange, which the owner supplies.
 */
namespace Calculator2.Views.MainPage.Calculators.Programmer.Ascii
{
    using Common;
    using Domain;
    using Domain.Ascii;
    using Flux;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class AsciiViewModel : NotifyingModel
    {
        private string _asciiWord = string.Empty;

        public string AsciiWord
        {
            get => _asciiWord;
            internal set => SetPropertyAndNotifyChange(ref _asciiWord, value, nameof(AsciiWord));
        }

        public List<AsciiKeyViewModel> AsciiKeyViewModels { get; internal set; }

        public Action<bool> OnTextBoxFocusChange { get; internal set; }

        internal Action<long> OnTextChange { get; set; }

        public void TextChanged(string text)
        {
            // Text equal to the current word needs no conversion, and this check also stops the
            // subscription's own update from echoing back.
            if (text == AsciiWord)
            {
                return;
            }

            var word = Domain.Ascii.AsciiWord.From(text);

            long value;

            try
            {
                value = word.ToLong();
            }
            catch (ArgumentException)
            {
                // Raising the change without storing the rejected text makes bindings reread
                // AsciiWord, which puts the last valid word back.
                OnPropertyChanged(nameof(AsciiWord));

                return;
            }

            OnTextChange(value);
        }
    }

    internal static class AsciiViewModelExtensions
    {
        public static IDisposable CreateSubscription(this AsciiViewModel viewModel, IStore<State> store) =>
            store.ObserveState(m => m.ProgrammerCalculatorValue)
                .SubscribeForUI(value =>
                {
                    // On a little-endian machine BitConverter gives the lowest byte first, so
                    // reversing puts the highest byte first; all eight bytes are kept, so every
                    // value yields eight characters.
                    var keys = Enumerable.Reverse(BitConverter.GetBytes(value));

                    viewModel.AsciiWord = keys.Aggregate(string.Empty, (current, @byte) => current + Domain.Ascii.AsciiKeys.AsciiKey(@byte).DisplayCharacter);
                });
    }
}
