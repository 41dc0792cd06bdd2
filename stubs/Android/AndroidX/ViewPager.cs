// Stand-in for AndroidX.ViewPager.Widget (ViewPager, PagerAdapter): every page is built at once; only the current one is shown.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public virtual ICharSequence GetPageTitleFormatted(int position) => null;

        public string GetPageTitle(int position) => GetPageTitleFormatted(position)?.ToString();

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) =>
            throw new NotSupportedException("Required method instantiateItem was not overridden");

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) =>
            throw new NotSupportedException("Required method destroyItem was not overridden");

        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);
    }

    public class ViewPager : ViewGroup
    {
        private readonly List<(Java.Lang.Object Item, View Page)> _pages = new List<(Java.Lang.Object, View)>();
        private PagerAdapter _adapter;
        private int _currentItem;

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        /// <summary>Stand-in only: raised after a new adapter's pages are built (a TabLayout follows it).</summary>
        internal event EventHandler AdapterChanged;

        public virtual PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                for (var i = 0; i < _pages.Count; i++)
                {
                    _adapter.DestroyItem(this, i, _pages[i].Item);
                }
                _pages.Clear();
                _adapter = value;
                _currentItem = 0;
                if (value != null)
                {
                    for (var i = 0; i < value.Count; i++)
                    {
                        var item = value.InstantiateItem(this, i);
                        View page = null;
                        for (var c = 0; c < ChildCount && page == null; c++)
                        {
                            page = value.IsViewFromObject(GetChildAt(c), item) ? GetChildAt(c) : null;
                        }
                        _pages.Add((item, page));
                    }
                    ShowCurrentPage();
                }
                AdapterChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Setting another page shows it and raises PageSelected.</summary>
        public virtual int CurrentItem
        {
            get => _currentItem;
            set
            {
                var item = _adapter == null || _adapter.Count == 0 ? 0 : System.Math.Max(0, System.Math.Min(value, _adapter.Count - 1));
                if (item == _currentItem || _adapter == null)
                {
                    return;
                }
                _currentItem = item;
                ShowCurrentPage();
                PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            }
        }

        /// <summary>Pages beside the current one are off screen.</summary>
        private void ShowCurrentPage()
        {
            for (var i = 0; i < _pages.Count; i++)
            {
                if (_pages[i].Page != null)
                {
                    // Pages other than the current one are Gone here, whereas AndroidX keeps
                    // neighbouring pages laid out beside it and scrolls between them.
                    _pages[i].Page.Visibility = i == _currentItem ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }
}
