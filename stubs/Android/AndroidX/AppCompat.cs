// Stand-in for AndroidX.AppCompat.App (AppCompatActivity, ActionBar, ActionBarDrawerToggle, AlertDialog) and AndroidX.AppCompat.Widget (Toolbar, PopupMenu).
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.Fragment.App;

namespace AndroidX.AppCompat.App
{
    using DrawerLayout = global::AndroidX.DrawerLayout.Widget.DrawerLayout;
    using Toolbar = global::AndroidX.AppCompat.Widget.Toolbar;

    /// <summary>
    /// Imitates AppCompat. The activity's support action bar wraps the toolbar and shares its
    /// title. The drawer toggle only tracks whether the drawer is open. The alert dialog and its
    /// builder record texts and handlers, and a simulated press runs the matching handler before
    /// dismissing the dialog. Toolbar and popup menus raise MenuItemClick through SelectItem, and a
    /// popup is held in Device.OpenPopup while it is shown.
    /// </summary>
    public class AppCompatActivity : FragmentActivity
    {
        private ActionBar _supportActionBar;

        /// <summary>The toolbar takes the place of the action bar; its title is the action bar's title.</summary>
        public virtual void SetSupportActionBar(Toolbar toolbar) =>
            _supportActionBar = toolbar == null ? null : new ToolbarActionBar(toolbar);

        public virtual ActionBar SupportActionBar => _supportActionBar;
    }

    public abstract class ActionBar : Java.Lang.Object
    {
        public abstract string Title { get; set; }
        public abstract void SetDisplayHomeAsUpEnabled(bool showHomeAsUp);
        public abstract void SetHomeButtonEnabled(bool enabled);
    }

    internal sealed class ToolbarActionBar : ActionBar
    {
        private readonly Toolbar _toolbar;

        public ToolbarActionBar(Toolbar toolbar)
        {
            _toolbar = toolbar;
        }

        public override string Title
        {
            get => _toolbar.Title;
            set => _toolbar.Title = value;
        }

        public bool DisplayHomeAsUpEnabled { get; private set; }
        public bool HomeButtonEnabled { get; private set; }

        public override void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUpEnabled = showHomeAsUp;
        public override void SetHomeButtonEnabled(bool enabled) => HomeButtonEnabled = enabled;
    }

    /// <summary>Follows the drawer's state; the home button of the toolbar then shows "close" or "open".</summary>
    public class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.IDrawerListener
    {
        private readonly DrawerLayout _drawerLayout;

        /// <summary>
        /// Only the drawer layout is kept here. The activity, toolbar and content-description ids
        /// are ignored, so the toolbar gets no navigation icon or click handling, unlike AndroidX,
        /// which sets both on the toolbar.
        /// </summary>
        public ActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            _drawerLayout = drawerLayout;
        }

        /// <summary>Stand-in only: whether the indicator shows the drawer as open.</summary>
        public bool IndicatorOpen { get; private set; }

        public virtual void SyncState() => IndicatorOpen = _drawerLayout.IsDrawerOpen(global::AndroidX.Core.View.GravityCompat.Start);

        public virtual void OnDrawerOpened(View drawerView) => IndicatorOpen = true;
        public virtual void OnDrawerClosed(View drawerView) => IndicatorOpen = false;

        /// <summary>
        /// This is empty here, unlike AndroidX, which moves the indicator's arrow along with the
        /// slide offset.
        /// </summary>
        public virtual void OnDrawerSlide(View drawerView, float slideOffset)
        {
        }

        public virtual void OnDrawerStateChanged(int newState)
        {
        }
    }

    /// <summary>While shown it is listed in Device.OpenDialogs; pressing a button or an item runs its handler, then dismisses.</summary>
    public class AlertDialog : Dialog
    {
        public const int ButtonPositive = -1;
        public const int ButtonNegative = -2;

        private EventHandler<DialogClickEventArgs> _positiveHandler, _negativeHandler, _itemsHandler;

        protected AlertDialog(Context context) : base(context)
        {
        }

        public string Title { get; private set; }
        public string Message { get; private set; }
        public string PositiveButtonText { get; private set; }
        public string NegativeButtonText { get; private set; }
        public string[] Items { get; private set; }

        /// <summary>Stand-in only: presses the button or the first item with this text; false when there is none.</summary>
        public bool Press(string buttonText)
        {
            if (buttonText != null && buttonText == PositiveButtonText)
            {
                return PressPositive();
            }
            if (buttonText != null && buttonText == NegativeButtonText)
            {
                return PressNegative();
            }
            var item = Array.IndexOf(Items, buttonText);
            return item >= 0 && PressButton(buttonText, _itemsHandler, item);
        }

        /// <summary>Stand-in only.</summary>
        public bool PressPositive() => PressButton(PositiveButtonText, _positiveHandler, ButtonPositive);

        /// <summary>Stand-in only.</summary>
        public bool PressNegative() => PressButton(NegativeButtonText, _negativeHandler, ButtonNegative);

        private bool PressButton(string text, EventHandler<DialogClickEventArgs> handler, int which)
        {
            if (text == null || !IsShowing)
            {
                return false;
            }
            handler?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
            return true;
        }

        public override string ToString() =>
            $"AlertDialog \"{Title}\": {Message} [{PositiveButtonText}]" + (NegativeButtonText == null ? string.Empty : $" [{NegativeButtonText}]");

        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;
            private string _title, _message, _positiveText, _negativeText;
            private string[] _items = Array.Empty<string>();
            private EventHandler<DialogClickEventArgs> _positiveHandler, _negativeHandler, _itemsHandler;

            public Builder(Context context)
            {
                _context = context;
            }

            public virtual Builder SetTitle(string title)
            {
                _title = title;
                return this;
            }

            public virtual Builder SetMessage(string message)
            {
                _message = message;
                return this;
            }

            /// <summary>A list of items; tapping one runs the handler with its index, then dismisses.</summary>
            public virtual Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler)
            {
                _items = items;
                _itemsHandler = handler;
                return this;
            }

            public virtual Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _positiveText = text;
                _positiveHandler = handler;
                return this;
            }

            public virtual Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                _negativeText = text;
                _negativeHandler = handler;
                return this;
            }

            public virtual AlertDialog Create() => new AlertDialog(_context)
            {
                Title = _title,
                Message = _message,
                PositiveButtonText = _positiveText,
                NegativeButtonText = _negativeText,
                Items = _items,
                _positiveHandler = _positiveHandler,
                _negativeHandler = _negativeHandler,
                _itemsHandler = _itemsHandler
            };

            public virtual AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : ViewGroup
    {
        private Menu _menu;

        public Toolbar(Context context) : base(context)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Title = ResourceTable.Resolve(attrs?.GetAttributeValue(null, "title"));
        }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        public virtual string Title { get; set; }

        public virtual IMenu Menu => _menu ??= new Menu(Context);

        public virtual void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, Menu);

        public override string ToString() => base.ToString() + (Title == null ? string.Empty : $" \"{Title}\"");

        /// <summary>Stand-in only: taps the visible menu item with this id; false when there is none.</summary>
        public bool SelectItem(int itemId)
        {
            var item = Menu.FindItem(itemId);
            if (item == null || !item.IsVisible || !IsShown)
            {
                return false;
            }
            var args = new MenuItemClickEventArgs(true, item);
            MenuItemClick?.Invoke(this, args);
            return args.Handled;
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }
    }

    /// <summary>Shown, it is Device.OpenPopup until an item is picked or it is dismissed.</summary>
    public class PopupMenu : Java.Lang.Object
    {
        private readonly Context _context;
        private Menu _menu;
        private MenuInflater _menuInflater;

        public PopupMenu(Context context, View anchor)
        {
            _context = context;
            Anchor = anchor;
        }

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;

        /// <summary>Stand-in only: the view the popup is shown at.</summary>
        public View Anchor { get; }

        public virtual IMenu Menu => _menu ??= new Menu(_context);

        public virtual MenuInflater MenuInflater => _menuInflater ??= new MenuInflater(_context);

        public virtual void Inflate(int menuRes) => MenuInflater.Inflate(menuRes, Menu);

        public virtual void Show() => Device.OpenPopup = this;

        public virtual void Dismiss()
        {
            if (Device.OpenPopup == this)
            {
                Device.OpenPopup = null;
            }
        }

        /// <summary>Stand-in only: picks the visible item with this id from the shown popup, which then closes.</summary>
        public bool SelectItem(int itemId)
        {
            var item = Menu.FindItem(itemId);
            if (Device.OpenPopup != this || item == null || !item.IsVisible)
            {
                return false;
            }
            Dismiss();
            MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(true, item));
            return true;
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }
    }
}
