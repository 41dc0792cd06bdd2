// Stand-in for Android.Text (Html, ISpanned, TextChangedEventArgs) of Mono.Android.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public static class Html
    {
        /// <summary>Renders the HTML as its plain text: line breaks for br/p, tags dropped, entities decoded.</summary>
        public static ISpanned FromHtml(string source)
        {
            // Android's result keeps tags such as b or a as styling spans; here only the plain
            // text survives, so nothing is styled or linked.
            var text = Regex.Replace(source ?? string.Empty, @"\s+", " ");
            text = Regex.Replace(text, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</p\s*>", "\n\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", string.Empty);
            return new SpannedString(WebUtility.HtmlDecode(text).Trim('\n'));
        }

        private sealed class SpannedString : Java.Lang.Object, ISpanned
        {
            private readonly string _text;

            public SpannedString(string text)
            {
                _text = text;
            }

            public int Length() => _text.Length;
            public char CharAt(int index) => _text[index];
            public IEnumerator<char> GetEnumerator() => _text.GetEnumerator();
            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
            public override string ToString() => _text;
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int before, int after)
        {
            Text = text;
            Start = start;
            BeforeCount = before;
            AfterCount = after;
        }

        /// <summary>The new text; ToString() gives it as a string.</summary>
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }
}
