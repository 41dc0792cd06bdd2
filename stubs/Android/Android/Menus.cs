// Stand-in for Android.Views.IMenu/IMenuItem of Mono.Android, with Menu/MenuItem as the in-memory menu (stand-in only classes).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Android.Views
{
    public interface IMenu : IDisposable
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        void RemoveItem(int id);
        void SetGroupVisible(int group, bool visible);
    }

    public interface IMenuItem : IDisposable
    {
        int ItemId { get; }
        int GroupId { get; }
        bool IsVisible { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetTitle(Java.Lang.ICharSequence title);
    }

    public static class IMenuItemExtensions
    {
        public static IMenuItem SetTitle(this IMenuItem self, string title) => self.SetTitle(new Java.Lang.String(title));
    }

    /// <summary>Stand-in only: a menu held in memory (options menu, toolbar menu, popup, navigation drawer).</summary>
    public class Menu : Java.Lang.Object, IMenu
    {
        private readonly List<MenuItem> _items = new List<MenuItem>();

        public Menu(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public IReadOnlyList<MenuItem> Items => _items;

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            // The order argument is dropped, so items keep the order they were added in, whereas
            // Android places each item by its order value.
            var item = new MenuItem(itemId, groupId, title);
            _items.Add(item);
            return item;
        }

        public IMenuItem FindItem(int id) => _items.FirstOrDefault(i => i.ItemId == id);

        public IMenuItem GetItem(int index) => _items[index];

        public int Size() => _items.Count;

        /// <summary>
        /// Every item with this id is removed here, while Android's menu removes only the first
        /// item that matches.
        /// </summary>
        public void RemoveItem(int id) => _items.RemoveAll(i => i.ItemId == id);

        public void SetGroupVisible(int group, bool visible)
        {
            foreach (var item in _items.Where(i => i.GroupId == group))
            {
                item.SetVisible(visible);
            }
        }
    }

    /// <summary>Stand-in only: an item of a Menu.</summary>
    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int itemId, int groupId = 0, string title = null)
        {
            ItemId = itemId;
            GroupId = groupId;
            Title = title;
        }

        public int ItemId { get; }
        public int GroupId { get; }
        public string Title { get; private set; }
        public int IconId { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public Java.Lang.ICharSequence TitleFormatted => Title == null ? null : new Java.Lang.String(Title);

        public IMenuItem SetIcon(int iconRes)
        {
            IconId = iconRes;
            return this;
        }

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }

        public IMenuItem SetTitle(Java.Lang.ICharSequence title)
        {
            Title = title?.ToString();
            return this;
        }

        public override string ToString() => Title ?? ItemId.ToString();
    }
}
