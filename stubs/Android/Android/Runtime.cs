// Stand-in for Android.Runtime of Mono.Android; Device and ResourceTable are stand-in only (the device and the resource compiler's tables).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.App;
using Android.Content;

namespace Android.Runtime
{
    /// <summary>Stand-in only: the resources of the app, read from its Resource class and Resources folder.</summary>
    public static class ResourceTable
    {
        private static readonly Dictionary<(string Type, string Name), int> Ids = new Dictionary<(string, string), int>();
        private static readonly Dictionary<int, (string Type, string Name)> Names = new Dictionary<int, (string, string)>();
        private static readonly Dictionary<string, string> Strings = new Dictionary<string, string>();
        private static readonly Dictionary<string, bool> Bools = new Dictionary<string, bool>();
        private static readonly Dictionary<string, string[]> Arrays = new Dictionary<string, string[]>();
        private static readonly Dictionary<string, int[]> Styleables = new Dictionary<string, int[]>();
        private static readonly Dictionary<(string Type, string Name), string> Files = new Dictionary<(string, string), string>();

        public static string AppDirectory { get; private set; }
        public static string AssetsDirectory => Path.Combine(AppDirectory ?? ".", "Assets");

        /// <summary>Maps the nested class name of the generated Resource class to the resource type name.</summary>
        private static string TypeName(string nestedClass)
        {
            switch (nestedClass)
            {
                case "Boolean": return "bool";
                case "Attribute": return "attr";
                case "Dimension": return "dimen";
                case "Animation": return "anim";
                default: return nestedClass.ToLowerInvariant();
            }
        }

        private static string Normalise(string type) => type == "boolean" ? "bool" : type == "attribute" ? "attr" : type;

        public static void Load(Type resourceClass, string appDirectory)
        {
            Ids.Clear(); Names.Clear(); Strings.Clear(); Bools.Clear(); Arrays.Clear(); Styleables.Clear(); Files.Clear();
            AppDirectory = appDirectory;
            foreach (var nested in resourceClass.GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic))
            {
                var type = TypeName(nested.Name);
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static))
                {
                    if (field.FieldType == typeof(int))
                    {
                        var id = (int) field.GetValue(null);
                        Ids[(type, field.Name)] = id;
                        if (type != "styleable" && !Names.ContainsKey(id))
                        {
                            Names[id] = (type, field.Name);
                        }
                    }
                    else if (field.FieldType == typeof(int[]))
                    {
                        Styleables[field.Name] = (int[]) field.GetValue(null);
                    }
                }
            }
            var resources = Path.Combine(appDirectory, "Resources");
            if (!Directory.Exists(resources))
            {
                return;
            }
            foreach (var folder in Directory.GetDirectories(resources))
            {
                var folderName = Path.GetFileName(folder);
                // Only the text before the first hyphen is kept, so a qualified folder such as
                // layout-land is folded into its type and is never picked by screen, locale or
                // night mode as Android would pick it.
                var type = folderName.Split('-')[0];
                foreach (var file in Directory.GetFiles(folder))
                {
                    var key = (type, Path.GetFileNameWithoutExtension(file));
                    // The plain folder (no qualifier) is the default configuration and wins.
                    if (!Files.ContainsKey(key) || folderName == type)
                    {
                        Files[key] = file;
                    }
                }
            }
            // Only the unqualified values folder is read, so translated strings in folders such as
            // values-fr are never loaded and the default text is returned whatever the locale.
            var values = Path.Combine(resources, "values");
            if (Directory.Exists(values))
            {
                foreach (var file in Directory.GetFiles(values, "*.xml"))
                {
                    LoadValues(XDocument.Load(file));
                }
            }
        }

        private static void LoadValues(XDocument document)
        {
            foreach (var element in document.Root.Elements())
            {
                var name = (string) element.Attribute("name");
                if (name == null)
                {
                    continue;
                }
                // Integers, colors, dimensions and plurals get no values here, though Android
                // compiles them too.
                switch (element.Name.LocalName)
                {
                    case "string":
                        Strings[name] = Unescape(element.Value);
                        break;
                    case "bool":
                        Bools[name] = element.Value.Trim() == "true";
                        break;
                    case "string-array":
                    case "array":
                        Arrays[name] = element.Elements("item").Select(i => Resolve(Unescape(i.Value))).ToArray();
                        break;
                    case "item" when (string) element.Attribute("type") == "bool":
                        Bools[name] = element.Value.Trim() == "true";
                        break;
                }
            }
        }

        /// <summary>Android's string escapes: surrounding quotes, \n, \t, \' and \".</summary>
        private static string Unescape(string value)
        {
            value = value.Trim();
            if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"')
            {
                value = value.Substring(1, value.Length - 2);
            }
            var builder = new StringBuilder();
            for (var i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\' && i + 1 < value.Length)
                {
                    var next = value[++i];
                    builder.Append(next == 'n' ? '\n' : next == 't' ? '\t' : next);
                }
                else
                {
                    builder.Append(value[i]);
                }
            }
            return builder.ToString();
        }

        /// <summary>Resolves a "@string/x" reference to its text; other values are returned as they are.</summary>
        public static string Resolve(string value)
        {
            if (value != null && value.StartsWith("@string/"))
            {
                return GetString(value.Substring("@string/".Length)) ?? value;
            }
            return value;
        }

        /// <summary>The id of a reference such as "@+id/x", "@id/x", "@layout/x", "@android:id/x" (0 when missing).</summary>
        public static int GetId(string reference)
        {
            if (string.IsNullOrEmpty(reference) || reference[0] != '@')
            {
                return 0;
            }
            var body = reference.TrimStart('@', '+');
            var colon = body.IndexOf(':');
            if (colon >= 0)
            {
                body = body.Substring(colon + 1);
            }
            var slash = body.IndexOf('/');
            return slash < 0 ? 0 : GetId(body.Substring(0, slash), body.Substring(slash + 1));
        }

        public static int GetId(string type, string name) =>
            Ids.TryGetValue((Normalise(type), name), out var id) ? id : 0;

        public static string GetName(int id) => Names.TryGetValue(id, out var entry) ? entry.Name : null;

        public static string GetType(int id) => Names.TryGetValue(id, out var entry) ? entry.Type : null;

        public static string LayoutPath(int layoutId) => FilePath("layout", layoutId);

        public static string MenuPath(int menuId) => FilePath("menu", menuId);

        private static string FilePath(string type, int id)
        {
            var name = GetName(id);
            return name != null && Files.TryGetValue((type, name), out var path) ? path : null;
        }

        public static string GetString(string name) => Strings.TryGetValue(name, out var value) ? value : null;

        public static bool GetBool(string name) => Bools.TryGetValue(name, out var value) && value;

        public static bool HasBool(string name) => Bools.ContainsKey(name);

        public static string[] GetArray(string name) => Arrays.TryGetValue(name, out var value) ? value : null;

        /// <summary>The attribute ids of a declare-styleable, found by its array value.</summary>
        public static int[] GetStyleable(string name) => Styleables.TryGetValue(name, out var value) ? value : null;
    }

    /// <summary>Stand-in only: the headless device the app runs on.</summary>
    public static class Device
    {
        public static Assembly App { get; private set; }
        public static string AppDirectory { get; private set; }
        public static string DataDirectory { get; private set; }
        public static string PackageName { get; private set; }
        public static List<Intent> StartedIntents { get; } = new List<Intent>();
        public static List<Dialog> OpenDialogs { get; } = new List<Dialog>();
        public static Activity CurrentActivity { get; set; }
        /// <summary>The popup menu shown last and not yet dismissed.</summary>
        public static AndroidX.AppCompat.Widget.PopupMenu OpenPopup { get; set; }
        public static ClipboardManager Clipboard { get; } = new ClipboardManager();

        public static void Boot(Assembly app, string appDirectory, string dataDirectory)
        {
            App = app;
            AppDirectory = appDirectory;
            DataDirectory = dataDirectory;
            Directory.CreateDirectory(dataDirectory);
            StartedIntents.Clear();
            OpenDialogs.Clear();
            OpenPopup = null;
            CurrentActivity = null;
            Clipboard.Text = null;
            var resourceClass = app.GetType("Calculator2.Droid.Resource") ??
                                app.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
            if (resourceClass == null)
            {
                throw new InvalidOperationException("The app has no Resource class.");
            }
            ResourceTable.Load(resourceClass, appDirectory);
            PackageName = ReadPackageName(appDirectory) ?? app.GetName().Name.ToLowerInvariant();
            Application.Context = new Application();
        }

        private static string ReadPackageName(string appDirectory)
        {
            foreach (var path in new[] {"AndroidManifest.xml", Path.Combine("Properties", "AndroidManifest.xml")})
            {
                var file = Path.Combine(appDirectory, path);
                if (File.Exists(file))
                {
                    return (string) XDocument.Load(file).Root?.Attribute("package");
                }
            }
            return null;
        }
    }
}
