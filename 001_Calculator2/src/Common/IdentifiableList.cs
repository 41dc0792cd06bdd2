using System;
using System.Collections.Generic;

namespace Calculator2.Common
{
    /// <summary>
    /// A titled group of items; groups sort by their key under the current culture.
    /// </summary>
    public class IdentifiableList<T> : List<T>, IIdentifiable, IComparable<IdentifiableList<T>>
    {
        public IdentifiableList(string key, string shortKey)
        {
            Key = key;
            ShortKey = shortKey;
        }

        public string Key { get; }

        public string ShortKey { get; }

        public int CompareTo(IdentifiableList<T> other) => string.Compare(Key, other?.Key, StringComparison.CurrentCulture);
    }
}
