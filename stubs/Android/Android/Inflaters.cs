// Stand-in for Android.Views.LayoutInflater and MenuInflater of Mono.Android: builds views and menus from the app's XML.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public class InflateException : Exception
    {
        public InflateException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private static readonly ConcurrentDictionary<(Assembly, string), Type> ViewTypes = new ConcurrentDictionary<(Assembly, string), Type>();

        protected LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public virtual View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        /// <summary>Builds the views of a layout; attached to root, root is returned, else the layout's root view.</summary>
        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var element = LoadLayout(resource);
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }
                InflateChildren(element, root);
                return root;
            }
            var view = CreateViewWithChildren(element);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            // When root is given but not attached, Android uses it to build the view's layout
            // parameters. This stub ignores root in that case.
            return view;
        }

        private static XElement LoadLayout(int resource)
        {
            var path = ResourceTable.LayoutPath(resource) ??
                       throw new Resources.NotFoundException($"Resource ID #0x{resource:x} is not a layout");
            return XDocument.Load(path).Root;
        }

        private View CreateViewWithChildren(XElement element)
        {
            var view = CreateView(element);
            if (view is ViewGroup group)
            {
                InflateChildren(element, group);
            }
            return view;
        }

        private void InflateChildren(XElement element, ViewGroup parent)
        {
            foreach (var child in element.Elements())
            {
                switch (child.Name.LocalName)
                {
                    // Dropped here, where Android gives the parent focus for requestFocus and sets
                    // a keyed tag on it for tag.
                    case "requestFocus":
                    case "tag":
                        break;
                    case "include":
                        Include(child, parent);
                        break;
                    default:
                        parent.AddView(CreateViewWithChildren(child));
                        break;
                }
            }
        }

        /// <summary>&lt;include layout="@layout/x"&gt;: android:id and android:visibility on the tag override the included root.</summary>
        private void Include(XElement include, ViewGroup parent)
        {
            var layoutId = ResourceTable.GetId((string) include.Attribute("layout"));
            var element = LoadLayout(layoutId);
            if (element.Name.LocalName == "merge")
            {
                InflateChildren(element, parent);
                return;
            }
            var view = CreateViewWithChildren(element);
            var id = ResourceTable.GetId((string) include.Attribute(AndroidNs + "id"));
            if (id != 0)
            {
                view.Id = id;
            }
            // Layout attributes on the include tag, such as android:layout_width, are ignored
            // here. Android lets them override the included root's.
            switch ((string) include.Attribute(AndroidNs + "visibility"))
            {
                case "gone": view.Visibility = ViewStates.Gone; break;
                case "invisible": view.Visibility = ViewStates.Invisible; break;
                case "visible": view.Visibility = ViewStates.Visible; break;
            }
            parent.AddView(view);
        }

        private View CreateView(XElement element)
        {
            var name = element.Name.LocalName;
            if (name == "view")
            {
                name = (string) element.Attribute("class") ?? "View";
            }
            var attrs = new AttributeSet();
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                var ns = attribute.Name.NamespaceName;
                attrs.Add(ns, ns.Length == 0 ? null : element.GetPrefixOfNamespace(ns), attribute.Name.LocalName, attribute.Value);
            }
            var type = ViewTypes.GetOrAdd((Device.App, name + (element.HasElements ? "+" : string.Empty)), _ => ResolveType(name, element.HasElements));
            var constructor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] {typeof(Context), typeof(IAttributeSet)}, null);
            try
            {
                if (constructor != null)
                {
                    return (View) constructor.Invoke(new object[] {Context, attrs});
                }
                // Without a (Context, IAttributeSet) constructor this stub falls back to (Context)
                // and sets only the id. Android fails the inflation with an InflateException.
                var view = (View) Activator.CreateInstance(type, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
                    null, new object[] {Context}, null);
                var id = ResourceTable.GetId(attrs.Android("id"));
                if (id != 0)
                {
                    view.Id = id;
                }
                return view;
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                // The constructor's own exception is rethrown unwrapped here, whereas Android
                // wraps it in an InflateException.
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Plain names are framework views (Android.Widget, Android.Views); dotted names are matched, ignoring case,
        /// against the full names of the loaded types (a leading "com." is dropped, as the bindings do).
        /// Unknown names become the framework view their name ends with, else a ViewGroup or View.
        /// </summary>
        private static Type ResolveType(string name, bool hasChildren)
        {
            var self = typeof(View).Assembly;
            if (!name.Contains('.'))
            {
                var framework = self.GetType("Android.Widget." + name) ?? self.GetType("Android.Views." + name);
                if (framework != null && typeof(View).IsAssignableFrom(framework))
                {
                    return framework;
                }
            }
            else
            {
                var candidates = new[] {name, name.StartsWith("com.") ? name.Substring(4) : null}.Where(n => n != null).ToArray();
                var assemblies = new[] {Device.App, self}.Where(a => a != null)
                    .Concat(AppDomain.CurrentDomain.GetAssemblies()).Distinct();
                foreach (var assembly in assemblies)
                {
                    Type[] types;
                    try
                    {
                        types = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException exception)
                    {
                        types = exception.Types.Where(t => t != null).ToArray();
                    }
                    var match = types.FirstOrDefault(t => typeof(View).IsAssignableFrom(t) &&
                        candidates.Any(c => string.Equals(t.FullName, c, StringComparison.OrdinalIgnoreCase)));
                    if (match != null)
                    {
                        return match;
                    }
                }
            }
            var shortName = name.Substring(name.LastIndexOf('.') + 1);
            var fallback = self.GetTypes()
                .Where(t => (t.Namespace == "Android.Widget" || t.Namespace == "Android.Views") && t.IsPublic && !t.IsAbstract &&
                            typeof(View).IsAssignableFrom(t) && shortName.EndsWith(t.Name, StringComparison.Ordinal) &&
                            (!hasChildren || typeof(ViewGroup).IsAssignableFrom(t)))
                .OrderByDescending(t => t.Name.Length)
                .FirstOrDefault();
            // This fallback has no Android counterpart: Android fails with an InflateException for
            // a class it cannot find.
            return fallback ?? (hasChildren ? typeof(ViewGroup) : typeof(View));
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        public MenuInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        /// <summary>Adds the items of the menu XML (items, groups and their visibility, titles, icons) to menu.</summary>
        public virtual void Inflate(int menuRes, IMenu menu)
        {
            var path = ResourceTable.MenuPath(menuRes) ??
                       throw new Resources.NotFoundException($"Resource ID #0x{menuRes:x} is not a menu");
            AddItems(XDocument.Load(path).Root, menu, 0, true);
        }

        private static void AddItems(XElement parent, IMenu menu, int groupId, bool groupVisible)
        {
            foreach (var element in parent.Elements())
            {
                switch (element.Name.LocalName)
                {
                    case "group":
                        AddItems(element, menu, ResourceTable.GetId((string) element.Attribute(AndroidNs + "id")),
                            groupVisible && (string) element.Attribute(AndroidNs + "visible") != "false");
                        break;
                    case "item":
                        var itemId = ResourceTable.GetId((string) element.Attribute(AndroidNs + "id"));
                        var title = ResourceTable.Resolve((string) element.Attribute(AndroidNs + "title"));
                        // Only id, title, visibility and icon are read here. Attributes such as
                        // android:orderInCategory, android:enabled and android:checkable, and a
                        // submenu nested in an item, are ignored, unlike on Android.
                        var item = menu.Add(groupId, itemId == 0 ? View.NoId : itemId, menu.Size(), title);
                        item.SetVisible(groupVisible && (string) element.Attribute(AndroidNs + "visible") != "false");
                        var icon = ResourceTable.GetId((string) element.Attribute(AndroidNs + "icon"));
                        if (icon != 0)
                        {
                            item.SetIcon(icon);
                        }
                        break;
                }
            }
        }
    }
}
