// Stand-in for Android.Util (IAttributeSet, ComplexUnitType) of Mono.Android.
using System.Collections.Generic;
using System.Linq;

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
        In = 4,
        Mm = 5
    }

    public interface IAttributeSet
    {
        int AttributeCount { get; }
        string GetAttributeName(int index);
        string GetAttributeValue(int index);
        string GetAttributeValue(string @namespace, string name);
    }

    /// <summary>Stand-in only: the attributes of one layout XML element, in document order.</summary>
    public sealed class AttributeSet : IAttributeSet
    {
        private readonly List<(string Namespace, string Prefix, string Name, string Value)> _attributes =
            new List<(string, string, string, string)>();

        public int AttributeCount => _attributes.Count;

        public void Add(string namespaceUri, string prefix, string name, string value) =>
            _attributes.Add((namespaceUri ?? string.Empty, prefix ?? string.Empty, name, value));

        public string GetAttributeName(int index) => _attributes[index].Name;

        public string GetAttributeValue(int index) => _attributes[index].Value;

        /// <summary>A null or empty namespace matches the local name in any namespace.</summary>
        public string GetAttributeValue(string @namespace, string name)
        {
            var match = _attributes.FirstOrDefault(a => a.Name == name &&
                (string.IsNullOrEmpty(@namespace) || a.Namespace == @namespace || a.Prefix == @namespace));
            return match.Name == null ? null : match.Value;
        }

        /// <summary>Stand-in only: the value of an attribute in the android namespace.</summary>
        public string Android(string name) => GetAttributeValue("http://schemas.android.com/apk/res/android", name);
    }
}
