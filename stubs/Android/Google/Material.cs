// Stand-in for Google.Android.Material (AppBar.MaterialToolbar, Dialog.MaterialAlertDialogBuilder, Navigation.NavigationView, Tabs.TabLayout, TextField.TextInputEditText/TextInputLayout).
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Google.Android.Material.AppBar
{
    public class MaterialToolbar : global::AndroidX.AppCompat.Widget.Toolbar
    {
        public MaterialToolbar(Context context) : base(context)
        {
        }

        public MaterialToolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace Google.Android.Material.Dialog
{
    /// <summary>
    /// Adds nothing to the AppCompat builder here, while the Material library's builder also
    /// applies Material theming to the dialog.
    /// </summary>
    public class MaterialAlertDialogBuilder : global::AndroidX.AppCompat.App.AlertDialog.Builder
    {
        public MaterialAlertDialogBuilder(Context context) : base(context)
        {
        }
    }
}

namespace Google.Android.Material.Navigation
{
    /// <summary>Its menu is inflated from the layout attribute app:menu.</summary>
    public class NavigationView : FrameLayout
    {
        private Menu _menu;

        public NavigationView(Context context) : base(context)
        {
        }

        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var menuRes = ResourceTable.GetId(attrs?.GetAttributeValue("http://schemas.android.com/apk/res-auto", "menu") ?? attrs?.GetAttributeValue("app", "menu"));
            if (menuRes != 0)
            {
                InflateMenu(menuRes);
            }
        }

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public virtual IMenu Menu => _menu ??= new Menu(Context);

        public virtual void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, Menu);

        /// <summary>Stand-in only: taps the visible item with this id; false when there is none.</summary>
        public bool SelectItem(int itemId)
        {
            var item = Menu.FindItem(itemId);
            if (item == null || !item.IsVisible)
            {
                return false;
            }
            NavigationItemSelected?.Invoke(this, new NavigationItemSelectedEventArgs(true, item));
            return true;
        }

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem menuItem)
            {
                Handled = handled;
                MenuItem = menuItem;
            }

            public bool Handled { get; set; }
            public IMenuItem MenuItem { get; }
        }
    }
}

namespace Google.Android.Material.Tabs
{
    using ViewPager = global::AndroidX.ViewPager.Widget.ViewPager;

    /// <summary>One tab per page of the pager's adapter: a TextView with the page title; tapping it shows that page.</summary>
    public class TabLayout : HorizontalScrollView
    {
        private ViewPager _viewPager;

        public TabLayout(Context context) : base(context)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public virtual void SetupWithViewPager(ViewPager viewPager)
        {
            if (_viewPager != null)
            {
                _viewPager.AdapterChanged -= OnAdapterChanged;
                _viewPager.PageSelected -= OnPageSelected;
            }
            _viewPager = viewPager;
            if (viewPager != null)
            {
                viewPager.AdapterChanged += OnAdapterChanged;
                viewPager.PageSelected += OnPageSelected;
            }
            OnAdapterChanged(this, EventArgs.Empty);
        }

        private void OnAdapterChanged(object sender, EventArgs e)
        {
            RemoveAllViews();
            var adapter = _viewPager?.Adapter;
            for (var i = 0; i < (adapter?.Count ?? 0); i++)
            {
                var position = i;
                var tab = new TextView(Context) {Text = adapter.GetPageTitle(i)};
                tab.Click += (s, a) => _viewPager.CurrentItem = position;
                AddView(tab);
            }
            OnPageSelected(this, null);
        }

        private void OnPageSelected(object sender, ViewPager.PageSelectedEventArgs e)
        {
            for (var i = 0; i < ChildCount; i++)
            {
                GetChildAt(i).Selected = i == _viewPager.CurrentItem;
            }
        }
    }
}

namespace Google.Android.Material.TextField
{
    public class TextInputEditText : EditText
    {
        public TextInputEditText(Context context) : base(context)
        {
        }

        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context)
        {
        }

        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>The error text shown under the field; null when there is none.</summary>
        public virtual string Error { get; set; }

        /// <summary>
        /// The error appears only in this text, as no view draws it, unlike Material's
        /// TextInputLayout, which shows it under the field.
        /// </summary>
        public override string ToString() => base.ToString() + (Error == null ? string.Empty : $" error \"{Error}\"");
    }
}
