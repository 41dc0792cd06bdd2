// Stand-in for Android.App (Activity, Application, Dialog, ActivityAttribute, Result) and Android.Resource of Mono.Android.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android
{
    /// <summary>Framework resources (android.R).</summary>
    public sealed class Resource
    {
        public sealed class Id
        {
            /// <summary>
            /// These values are not Android's own android.R.id numbers, so code must use the names
            /// and not literal ids.
            /// </summary>
            public const int Content = 0x01020101;
            public const int Home = 0x01020102;
        }
    }
}

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : ContextWrapper
    {
        /// <summary>The application context; set by Device.Boot.</summary>
        public static Context Context { get; internal set; }
    }

    /// <summary>A window shown over the activity; while shown it is listed in Device.OpenDialogs.</summary>
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public bool IsShowing { get; private set; }

        public virtual void Show()
        {
            if (!IsShowing)
            {
                IsShowing = true;
                Device.OpenDialogs.Add(this);
            }
        }

        public event EventHandler DismissEvent;

        public virtual void Dismiss()
        {
            if (!IsShowing)
            {
                return;
            }
            IsShowing = false;
            Device.OpenDialogs.Remove(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>What back does to a shown dialog: it is dismissed.</summary>
        public virtual void Cancel() => Dismiss();
    }

    public class Activity : ContextThemeWrapper
    {
        private FrameLayout _window;
        private MenuInflater _menuInflater;

        /// <summary>Stand-in only: the root view set by SetContentView.</summary>
        public View ContentView { get; private set; }

        /// <summary>Stand-in only: the options menu made by PerformCreateOptionsMenu.</summary>
        public IMenu OptionsMenu { get; private set; }

        /// <summary>Stand-in only: set by Finish (the base OnBackPressed finishes the activity).</summary>
        public bool IsFinishing { get; private set; }

        public virtual MenuInflater MenuInflater => _menuInflater ??= new MenuInflater(this);

        public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);

        /// <summary>
        /// The base lifecycle methods are empty here, so a subclass that skips the base call goes
        /// unnoticed. Android throws SuperNotCalledException for OnCreate, OnStart and OnDestroy.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnStart()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnConfigurationChanged(Configuration newConfig)
        {
        }

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnBackPressed()
        {
            Finish();
        }

        /// <summary>
        /// Always false in this stub, and key events never reach the views or OnKeyDown. Android
        /// dispatches them to the window and returns true when they are handled.
        /// </summary>
        public virtual bool DispatchKeyEvent(KeyEvent e) => false;

        public virtual void Finish()
        {
            // Finish only sets the flag here, and OnDestroy runs only through PerformDestroy.
            // Android destroys a finished activity itself.
            IsFinishing = true;
        }

        public virtual void SetContentView(int layoutResID)
        {
            _window = new FrameLayout(this) {Id = Android.Resource.Id.Content};
            LayoutInflater.Inflate(layoutResID, _window, true);
            ContentView = _window.ChildCount == 1 ? _window.GetChildAt(0) : _window;
        }

        public virtual void SetContentView(View view)
        {
            _window = new FrameLayout(this) {Id = Android.Resource.Id.Content};
            _window.AddView(view);
            ContentView = view;
        }

        public virtual View FindViewById(int id) => _window?.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => (T) FindViewById(id);

        // Stand-in-only entry points the host drives the lifecycle with.

        public void PerformCreate(Bundle savedInstanceState)
        {
            Device.CurrentActivity = this;
            OnCreate(savedInstanceState);
        }

        public void PerformStart() => OnStart();

        public IMenu PerformCreateOptionsMenu()
        {
            var menu = new Menu(this);
            OptionsMenu = OnCreateOptionsMenu(menu) ? menu : null;
            return OptionsMenu;
        }

        /// <summary>Selects an item of the options menu (or a framework item such as Android.Resource.Id.Home).</summary>
        public bool PerformOptionsItemSelected(int itemId)
        {
            var item = OptionsMenu?.FindItem(itemId) ?? new MenuItem(itemId);
            return OnOptionsItemSelected(item);
        }

        public void PerformDestroy()
        {
            OnDestroy();
            if (Device.CurrentActivity == this)
            {
                Device.CurrentActivity = null;
            }
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }
}
