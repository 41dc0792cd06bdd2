// Stand-in for the Android device's side of an app: starts the MainLauncher activity on a UI
// thread and hands it taps, keys and menu choices, the way Robolectric drives an activity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.View;
using AndroidX.DrawerLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.Navigation;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace AndroidHost
{
    public sealed class Driver : IDisposable
    {
        public const string AppAssemblyName = "Calculator2Droid";

        private readonly Looper _looper = new Looper();

        /// <summary>Starts the app built next to this program, keeping its files in dataDirectory.</summary>
        public Driver(string dataDirectory) : this(AppContext.BaseDirectory, dataDirectory)
        {
        }

        public Driver(string appDirectory, string dataDirectory)
        {
            Directory.CreateDirectory(dataDirectory);
            // Each start is a new process on a device: the app's assemblies, and so its statics,
            // load afresh, while the platform (the stand-in) is shared.
            var app = new AppLoadContext(appDirectory).LoadFromAssemblyPath(Path.Combine(appDirectory, AppAssemblyName + ".dll"));
            var activityType = app.GetTypes().Single(t => typeof(Activity).IsAssignableFrom(t)
                && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

            _looper.Run(() =>
            {
                Device.Boot(app, appDirectory, dataDirectory);
                Activity = (Activity)Activator.CreateInstance(activityType);
                Activity.PerformCreate(null);
                Activity.PerformStart();
                Activity.PerformCreateOptionsMenu();
            });
        }

        public Activity Activity { get; private set; }

        public IReadOnlyList<Intent> Intents => Device.StartedIntents;

        public string Title => _looper.Run(() => (Activity as AppCompatActivity)?.SupportActionBar?.Title);

        /// <summary>Taps the n-th (from 0) shown view with that id, e.g. the button of a list's n-th row.</summary>
        public void Tap(string id, int n = 0) => _looper.Run(() => Enabled(Find(id, n)).PerformClick());

        /// <summary>Taps the first shown view with this text (a tab, a row without an id): the view or the nearest parent that takes clicks gets it, as under a finger.</summary>
        public void TapText(string text) => _looper.Run(() =>
        {
            View view = FindAll<TextView>(Activity.ContentView).FirstOrDefault(v => v.IsShown && v.Text == text)
                ?? throw new InvalidOperationException($"No view shows {text}");
            while (view != null && !view.PerformClick()) { view = view.Parent; }
            Check(view != null, $"{text} takes no tap");
        });

        public void LongTap(string id) => _looper.Run(() => Enabled(Find(id)).PerformLongClick());

        public void Type(string id, string text) => _looper.Run(() => Find<TextView>(id).Text = text);

        public void Key(string chars) => _looper.Run(() =>
        {
            foreach (var c in chars)
            {
                Activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, c));
                Activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, c));
            }
        });

        /// <summary>Presses a key that types no character, e.g. Del or Escape: down, then up.</summary>
        public void Press(Keycode code) => _looper.Run(() =>
        {
            Activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Down, code));
            Activity.DispatchKeyEvent(new KeyEvent(KeyEventActions.Up, code));
        });

        public void Menu(string id) => _looper.Run(() =>
        {
            var item = Activity.OptionsMenu.FindItem(IdOf(id));
            if (item == null || !item.IsVisible)
            {
                // Else an item of a toolbar shown in the layout (a command bar).
                Check(FindAll<Toolbar>(Activity.ContentView).Any(t => t.SelectItem(IdOf(id))), $"No menu item {id} is shown");
                return;
            }
            Activity.PerformOptionsItemSelected(item.ItemId);
        });

        /// <summary>Opens the drawer, as a person does first, and taps the item.</summary>
        public void Drawer(string id) => _looper.Run(() =>
        {
            var drawer = FindAll<DrawerLayout>(Activity.ContentView).First();
            if (!drawer.IsDrawerOpen(GravityCompat.Start)) { drawer.OpenDrawer(GravityCompat.Start); }
            Check(FindAll<NavigationView>(Activity.ContentView).First().SelectItem(IdOf(id)), $"No drawer item {id} is shown");
        });

        public void Popup(string id) => _looper.Run(() =>
        {
            var popup = Device.OpenPopup ?? throw new InvalidOperationException("No popup menu is shown");
            Check(popup.SelectItem(IdOf(id)), $"No popup item {id} is shown");
        });

        /// <summary>Taps the n-th row (from 0) of a list.</summary>
        public void Row(string listId, int n) => _looper.Run(() =>
        {
            var done = Find(listId) switch
            {
                ExpandableListView list => list.Rows[n].Child >= 0 && list.PerformChildClick(list.Rows[n].Group, list.Rows[n].Child),
                ListView list => list.PerformItemClick(n),
                AutoCompleteTextView field => field.PerformItemClick(n),
                ViewGroup list => list.GetChildAt(n).Enabled && list.GetChildAt(n).PerformClick(),
                _ => throw new InvalidOperationException($"{listId} is not a list")
            };
            Check(done, $"Row {n} of {listId} takes no tap");
        });

        /// <summary>Taps the first row of a list that shows this text.</summary>
        public void Row(string listId, string text) => Row(listId, _looper.Run(() =>
        {
            var list = Find<ViewGroup>(listId);
            var n = Enumerable.Range(0, list.ChildCount).FirstOrDefault(i => FindAll<TextView>(list.GetChildAt(i)).Any(t => t.Text == text), -1);
            return n >= 0 ? n : throw new InvalidOperationException($"No row of {listId} shows {text}");
        }));

        public void Swipe(string listId, int n) => _looper.Run(() => Check(Find<RecyclerView>(listId).SwipeItem(n), $"Row {n} of {listId} cannot be swiped"));

        public void Dialog(string buttonText) => _looper.Run(() =>
        {
            var dialog = Device.OpenDialogs.OfType<AlertDialog>().LastOrDefault()
                ?? throw new InvalidOperationException("No dialog is shown");
            Check(dialog.Press(buttonText), $"The dialog has no button {buttonText}");
        });

        /// <summary>A shown dialog takes back first, as on a device, and is cancelled.</summary>
        public void Back() => _looper.Run(() =>
        {
            if (Device.OpenDialogs.LastOrDefault() is { } dialog)
            {
                dialog.Cancel();
                return;
            }
            Activity.OnBackPressed();
        });

        /// <summary>Runs any other action on the UI thread and settles after it.</summary>
        public void Run(Action action) => _looper.Run(action);

        public string Text(string id) => _looper.Run(() => Find<TextView>(id).Text);

        public bool IsVisible(string id) => _looper.Run(() => FindAll<View>(Activity.ContentView).Any(v => v.Id == IdOf(id) && v.IsShown));

        /// <summary>The shown views, one a line (id, type, text), then menu, drawer and popup items and open dialogs.</summary>
        public string Screen() => _looper.Run(() =>
        {
            var screen = new StringBuilder();
            screen.AppendLine($"title: {Title}");
            Print(screen, Activity.ContentView, 0);
            foreach (var item in Items(Activity.OptionsMenu))
            {
                screen.AppendLine($"menu: {item}");
            }
            foreach (var item in FindAll<Toolbar>(Activity.ContentView).Where(t => t.IsShown).SelectMany(t => Items(t.Menu)))
            {
                screen.AppendLine($"menu: {item}");
            }
            // The drawer is a swipe away on a device, so its items are always listed.
            foreach (var item in FindAll<NavigationView>(Activity.ContentView).SelectMany(n => Items(n.Menu)))
            {
                screen.AppendLine($"drawer: {item}");
            }
            if (Device.OpenPopup != null)
            {
                foreach (var item in Items(Device.OpenPopup.Menu))
                {
                    screen.AppendLine($"popup: {item}");
                }
            }
            foreach (var dialog in Device.OpenDialogs.OfType<AlertDialog>())
            {
                screen.AppendLine($"dialog: {dialog.Title} | {dialog.Message} | buttons: {dialog.PositiveButtonText}"
                    + (dialog.NegativeButtonText == null ? string.Empty : $", {dialog.NegativeButtonText}")
                    + (dialog.Items.Length == 0 ? string.Empty : $" | items: {string.Join(", ", dialog.Items)}"));
            }
            return screen.ToString();
        });

        public void Dispose()
        {
            try
            {
                _looper.Run(() => Activity?.PerformDestroy());
            }
            finally
            {
                _looper.Dispose();
            }
        }

        private static int IdOf(string name)
        {
            var id = ResourceTable.GetId("id", name);
            return id != 0 ? id : throw new ArgumentException($"No id named {name}");
        }

        private View Find(string id, int n = 0) => Find<View>(id, n);

        /// <summary>The n-th (from 0, the first by default) shown view with that id.</summary>
        private T Find<T>(string id, int n = 0) where T : View
        {
            var number = IdOf(id);
            var view = FindAll<View>(Activity.ContentView).Where(v => v.Id == number && v.IsShown).ElementAtOrDefault(n)
                ?? throw new InvalidOperationException($"No view {id}{(n > 0 ? $" number {n}" : string.Empty)} is shown");
            return view as T ?? throw new InvalidOperationException($"{id} is a {view.GetType().Name}, not a {typeof(T).Name}");
        }

        private static void Check(bool done, string error)
        {
            if (!done) { throw new InvalidOperationException(error); }
        }

        private static View Enabled(View view) => view.Enabled ? view : throw new InvalidOperationException($"{ResourceTable.GetName(view.Id)} is disabled");

        /// <summary>Depth first, parents before children, as FindViewById searches.</summary>
        private static IEnumerable<T> FindAll<T>(View view) where T : View
        {
            if (view == null) { yield break; }
            if (view is T match) { yield return match; }
            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    foreach (var child in FindAll<T>(group.GetChildAt(i))) { yield return child; }
                }
            }
        }

        private static void Print(StringBuilder screen, View view, int depth)
        {
            if (view == null || view.Visibility != ViewStates.Visible) { return; }
            var name = view.Id > 0 ? ResourceTable.GetName(view.Id) : null;
            var text = (view as TextView)?.Text;
            if (name != null || !string.IsNullOrEmpty(text))
            {
                screen.Append(' ', depth * 2).AppendLine($"{name ?? "-"} {view.GetType().Name} {text}".TrimEnd());
                depth++;
            }
            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++) { Print(screen, group.GetChildAt(i), depth); }
            }
        }

        private static IEnumerable<string> Items(IMenu menu)
        {
            if (menu == null) { yield break; }
            for (var i = 0; i < menu.Size(); i++)
            {
                var item = menu.GetItem(i);
                var icon = item is MenuItem { IconId: > 0 } shown ? $" [{ResourceTable.GetName(shown.IconId)}]" : string.Empty;
                if (item.IsVisible) { yield return $"{ResourceTable.GetName(item.ItemId)} {item.TitleFormatted}".TrimEnd() + icon; }
            }
        }

        private sealed class AppLoadContext : AssemblyLoadContext
        {
            private readonly string _directory;

            public AppLoadContext(string directory) : base(AppAssemblyName)
            {
                _directory = directory;
            }

            protected override Assembly Load(AssemblyName name)
            {
                var path = Path.Combine(_directory, name.Name + ".dll");
                return name.Name != "Android" && File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }
    }
}
