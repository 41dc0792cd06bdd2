// Stand-in for Android.Content.Res (Resources, AssetManager, TypedArray, Configuration) of Mono.Android.
using System;
using System.IO;
using Android.Runtime;

namespace Android.Content.Res
{
    /// <summary>The app's resources, looked up in the ResourceTable.</summary>
    public class Resources : Java.Lang.Object
    {
        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }

        public Configuration Configuration { get; } = new Configuration();

        public virtual string GetString(int id) =>
            (ResourceTable.GetType(id) == "string" ? ResourceTable.GetString(ResourceTable.GetName(id)) : null) ??
            throw new NotFoundException($"String resource ID #0x{id:x}");

        public virtual bool GetBoolean(int id)
        {
            var name = ResourceTable.GetName(id);
            if (name == null || !ResourceTable.HasBool(name))
            {
                throw new NotFoundException($"Resource ID #0x{id:x}");
            }
            return ResourceTable.GetBool(name);
        }

        public virtual string[] GetStringArray(int id) =>
            ResourceTable.GetArray(ResourceTable.GetName(id) ?? string.Empty) ??
            throw new NotFoundException($"String array resource ID #0x{id:x}");

        /// <summary>name may be "x", "type/x" or "package:type/x"; 0 when there is no such resource.</summary>
        public virtual int GetIdentifier(string name, string defType, string defPackage)
        {
            // The package part and defPackage are ignored, so a name such as "android:string/ok"
            // is looked up among the app's own resources rather than the framework's.
            var colon = name.IndexOf(':');
            if (colon >= 0)
            {
                name = name.Substring(colon + 1);
            }
            var slash = name.IndexOf('/');
            if (slash >= 0)
            {
                defType = name.Substring(0, slash);
                name = name.Substring(slash + 1);
            }
            return ResourceTable.GetId(defType, name);
        }

        public virtual string GetResourceEntryName(int resid) =>
            ResourceTable.GetName(resid) ?? throw new NotFoundException($"Unable to find resource ID #0x{resid:x}");
    }

    /// <summary>Opens files of the app's Assets folder.</summary>
    public class AssetManager : Java.Lang.Object
    {
        public Stream Open(string fileName)
        {
            var path = Path.Combine(ResourceTable.AssetsDirectory, fileName);
            if (!File.Exists(path))
            {
                throw new FileNotFoundException(fileName);
            }
            return File.OpenRead(path);
        }

    }

    public class Configuration : Java.Lang.Object
    {
    }

    /// <summary>Attribute values read by Context.ObtainStyledAttributes, in the styleable's order.</summary>
    public class TypedArray : Java.Lang.Object
    {
        private readonly string[] _values;

        public TypedArray(string[] values)
        {
            _values = values;
        }

        public virtual string GetString(int index) =>
            index < _values.Length ? ResourceTable.Resolve(_values[index]) : null;

        /// <summary>
        /// Does nothing here; on Android, recycling returns the array to a pool and recycling it a
        /// second time throws.
        /// </summary>
        public void Recycle()
        {
        }
    }
}
