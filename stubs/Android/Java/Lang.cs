// Stand-in for the Java.Lang binding (Object, ICharSequence, String) of Mono.Android.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Java.Lang
{
    /// <summary>Base of every bound Java type; here an ordinary disposable .NET object.</summary>
    public class Object : IDisposable
    {
        private bool _disposed;

        /// <summary>Runs Dispose(true) once; later calls do nothing.</summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(string value) => value == null ? null : new String(value);
    }

    public interface ICharSequence : IEnumerable<char>
    {
        int Length();
        char CharAt(int index);
    }

    public sealed class String : Object, ICharSequence
    {
        private readonly string _value;

        public String(string value)
        {
            _value = value ?? string.Empty;
        }

        public int Length() => _value.Length;
        public char CharAt(int index) => _value[index];
        public IEnumerator<char> GetEnumerator() => _value.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => _value;
    }
}
