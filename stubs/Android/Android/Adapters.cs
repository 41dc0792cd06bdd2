// Stand-in for Android.Widget adapter views and adapters (AdapterView, ListView, ExpandableListView, AutoCompleteTextView, BaseAdapter, ArrayAdapter) of Mono.Android.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter : IDisposable
    {
        int Count { get; }
        bool HasStableIds { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
        bool IsEnabled(int position);
    }

    public interface ISectionIndexer
    {
        int GetPositionForSection(int sectionIndex);
        int GetSectionForPosition(int position);
        Java.Lang.Object[] GetSections();
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        /// <summary>Raised by NotifyDataSetChanged; the attached views rebuild their rows.</summary>
        internal event EventHandler DataSetChanged;

        public abstract int Count { get; }
        public virtual bool HasStableIds => false;
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual bool IsEnabled(int position) => true;

        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }

    /// <summary>Shows each item's text in a TextView inflated from the item layout.</summary>
    public class ArrayAdapter : BaseAdapter
    {
        private readonly Context _context;
        private readonly int _resource;
        private readonly List<Java.Lang.Object> _items;

        public ArrayAdapter(Context context, int textViewResourceId, IList<Java.Lang.Object> objects)
        {
            _context = context;
            _resource = textViewResourceId;
            _items = objects.ToList();
        }

        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId) =>
            new ArrayAdapter(context, textViewResId,
                context.Resources.GetStringArray(textArrayResId).Select(s => (Java.Lang.Object) new Java.Lang.String(s)).ToList());

        public override int Count => _items.Count;
        public override Java.Lang.Object GetItem(int position) => _items[position];
        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(_context).Inflate(_resource, parent, false);
            // Throws InvalidOperationException in this stub, where Android's ArrayAdapter throws
            // IllegalStateException when the row view is not a TextView.
            var text = view as TextView ?? throw new InvalidOperationException("ArrayAdapter requires the resource ID to be a TextView");
            text.Text = _items[position]?.ToString();
            return view;
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        /// <summary>Raises ItemClick for the row view at position; true when a handler was attached.</summary>
        public bool PerformItemClick(View view, int position, long id)
        {
            var handler = ItemClick;
            handler?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return handler != null;
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AbsListView : AdapterView
    {
        protected AbsListView(Context context) : base(context)
        {
        }

        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public virtual bool FastScrollEnabled { get; set; }
    }

    /// <summary>All rows are built at once from the adapter, as child views, and rebuilt when its data changes.</summary>
    public class ListView : AbsListView
    {
        private IListAdapter _adapter;

        public ListView(Context context) : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public virtual IListAdapter Adapter
        {
            get => _adapter;
            set
            {
                // Only a BaseAdapter has its data changes followed in this stub, so any other
                // IListAdapter is built once and never rebuilt. Android's ListView registers a
                // data set observer with every adapter.
                if (_adapter is BaseAdapter old)
                {
                    old.DataSetChanged -= OnDataSetChanged;
                }
                _adapter = value;
                if (_adapter is BaseAdapter adapter)
                {
                    adapter.DataSetChanged += OnDataSetChanged;
                }
                BuildRows();
            }
        }

        private void OnDataSetChanged(object sender, EventArgs e) => BuildRows();

        private void BuildRows()
        {
            RemoveAllViews();
            // Every row is built at once with a null convertView, so GetView never gets a recycled
            // view here. Android builds only the rows on screen and passes back views scrolled out
            // of sight.
            for (var position = 0; _adapter != null && position < _adapter.Count; position++)
            {
                AddView(_adapter.GetView(position, null, this));
            }
        }

        /// <summary>Stand-in only: taps the row at position (the adapter position).</summary>
        public bool PerformItemClick(int position) =>
            PerformItemClick(GetChildAt(position), position, _adapter?.GetItemId(position) ?? position);
    }

    public interface IExpandableListAdapter : IDisposable
    {
        int GroupCount { get; }
        bool HasStableIds { get; }
        int GetChildrenCount(int groupPosition);
        Java.Lang.Object GetGroup(int groupPosition);
        Java.Lang.Object GetChild(int groupPosition, int childPosition);
        long GetGroupId(int groupPosition);
        long GetChildId(int groupPosition, int childPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        bool IsChildSelectable(int groupPosition, int childPosition);
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        internal event EventHandler DataSetChanged;

        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);

        public virtual void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>All groups are expanded: the rows are each group's header followed by its children.</summary>
    public class ExpandableListView : ListView
    {
        private readonly List<(int Group, int Child)> _rows = new List<(int, int)>();
        private IExpandableListAdapter _expandableAdapter;

        public ExpandableListView(Context context) : base(context)
        {
        }

        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ChildClickEventArgs> ChildClick;

        /// <summary>Stand-in only: (group, child) of each row view, in order; child is -1 for a group header.</summary>
        public IReadOnlyList<(int Group, int Child)> Rows => _rows;

        /// <summary>
        /// The inherited Adapter setter still accepts a list adapter on this class and leaves Rows
        /// empty, whereas Android's ExpandableListView throws when given one. Only this method
        /// fills Rows.
        /// </summary>
        public virtual void SetAdapter(IExpandableListAdapter adapter)
        {
            if (_expandableAdapter is BaseExpandableListAdapter old)
            {
                old.DataSetChanged -= OnDataSetChanged;
            }
            _expandableAdapter = adapter;
            if (_expandableAdapter is BaseExpandableListAdapter current)
            {
                current.DataSetChanged += OnDataSetChanged;
            }
            BuildRows();
        }

        private void OnDataSetChanged(object sender, EventArgs e) => BuildRows();

        private void BuildRows()
        {
            RemoveAllViews();
            _rows.Clear();
            for (var group = 0; _expandableAdapter != null && group < _expandableAdapter.GroupCount; group++)
            {
                // Each group is built as expanded and its children are added at once here. Android
                // starts every group collapsed and shows its children only after the group is
                // expanded.
                AddView(_expandableAdapter.GetGroupView(group, true, null, this));
                _rows.Add((group, -1));
                var count = _expandableAdapter.GetChildrenCount(group);
                for (var child = 0; child < count; child++)
                {
                    AddView(_expandableAdapter.GetChildView(group, child, child == count - 1, null, this));
                    _rows.Add((group, child));
                }
            }
        }

        /// <summary>Stand-in only: taps a child row; raises ChildClick when the child is selectable.</summary>
        public bool PerformChildClick(int groupPosition, int childPosition)
        {
            var row = _rows.IndexOf((groupPosition, childPosition));
            if (row < 0 || !_expandableAdapter.IsChildSelectable(groupPosition, childPosition))
            {
                return false;
            }
            var handler = ChildClick;
            handler?.Invoke(this, new ChildClickEventArgs(this, GetChildAt(row), groupPosition, childPosition,
                _expandableAdapter.GetChildId(groupPosition, childPosition)));
            return handler != null;
        }

        public class ChildClickEventArgs : EventArgs
        {
            public ChildClickEventArgs(ExpandableListView parent, View clickedView, int groupPosition, int childPosition, long id)
            {
                Parent = parent;
                ClickedView = clickedView;
                GroupPosition = groupPosition;
                ChildPosition = childPosition;
                Id = id;
            }

            public ExpandableListView Parent { get; }
            public View ClickedView { get; }
            public int GroupPosition { get; }
            public int ChildPosition { get; }
            public long Id { get; }
            public bool Handled { get; set; }
        }
    }

    /// <summary>A text field with a dropdown of the adapter's items.</summary>
    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public IListAdapter Adapter { get; set; }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        /// <summary>Sets the text; filter only matters for a dropdown, which is not shown here.</summary>
        public void SetText(string text, bool filter) => Text = text;

        /// <summary>Stand-in only: picks a dropdown item: the text becomes the item, then ItemClick is raised.</summary>
        public bool PerformItemClick(int position)
        {
            Text = Adapter.GetItem(position)?.ToString();
            var handler = ItemClick;
            // Parent is null here, where Android passes the dropdown's list view as the parent.
            handler?.Invoke(this, new AdapterView.ItemClickEventArgs(null, Adapter.GetView(position, null, null), position,
                Adapter.GetItemId(position)));
            return handler != null;
        }
    }
}
