// Stand-in for AndroidX.RecyclerView.Widget (RecyclerView, Adapter, ViewHolder, LayoutManager, LinearLayoutManager, ItemTouchHelper): every row is built as a child view.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;

        private readonly List<ViewHolder> _holders = new List<ViewHolder>();
        private Adapter _adapter;
        private LayoutManager _layoutManager;
        internal ItemTouchHelper ItemTouchHelper;

        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public virtual void SetAdapter(Adapter adapter)
        {
            _adapter?.RecyclerViews.Remove(this);
            _adapter = adapter;
            adapter?.RecyclerViews.Add(this);
            RemoveAllViews();
            _holders.Clear();
            // Rows are bound at once, inside this call, while AndroidX only requests a layout and
            // binds rows in a later layout pass.
            Populate();
        }

        public virtual void SetLayoutManager(LayoutManager layout)
        {
            _layoutManager = layout;
            Populate();
        }

        public ViewHolder FindViewHolderForAdapterPosition(int position) =>
            position >= 0 && position < _holders.Count ? _holders[position] : null;

        /// <summary>Binds a row for every position, reusing the holders made before (rows are only laid out with a layout manager).</summary>
        internal void Populate()
        {
            if (_adapter == null || _layoutManager == null)
            {
                return;
            }
            var count = _adapter.ItemCount;
            for (var position = 0; position < count; position++)
            {
                var viewType = _adapter.GetItemViewType(position);
                var holder = position < _holders.Count ? _holders[position] : null;
                if (holder == null || holder.ItemViewType != viewType)
                {
                    if (holder != null)
                    {
                        RemoveView(holder.ItemView);
                    }
                    holder = _adapter.OnCreateViewHolder(this, viewType);
                    holder.ItemViewType = viewType;
                    if (position < _holders.Count)
                    {
                        _holders[position] = holder;
                    }
                    else
                    {
                        _holders.Add(holder);
                    }
                    AddView(holder.ItemView, position);
                }
                holder.AdapterPosition = position;
                _adapter.OnBindViewHolder(holder, position);
            }
            for (var i = _holders.Count - 1; i >= count; i--)
            {
                RemoveView(_holders[i].ItemView);
                _holders[i].AdapterPosition = NoPosition;
                _holders.RemoveAt(i);
            }
        }

        /// <summary>Stand-in only: swipes the row at this position away in the first direction the attached ItemTouchHelper.Callback allows; false when it cannot be swiped.</summary>
        public bool SwipeItem(int position)
        {
            var holder = FindViewHolderForAdapterPosition(position);
            var callback = ItemTouchHelper?.TouchCallback;
            if (holder == null || callback == null || !callback.IsItemViewSwipeEnabled)
            {
                return false;
            }
            var swipeDirections = (callback.GetMovementFlags(this, holder) >> 8) & 0xff;
            foreach (var direction in new[] {Widget.ItemTouchHelper.Left, Widget.ItemTouchHelper.Right, Widget.ItemTouchHelper.Start, Widget.ItemTouchHelper.End, Widget.ItemTouchHelper.Up, Widget.ItemTouchHelper.Down})
            {
                if ((swipeDirections & direction) != 0)
                {
                    callback.OnSwiped(holder, direction);
                    return true;
                }
            }
            return false;
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> RecyclerViews = new List<RecyclerView>();

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual int GetItemViewType(int position) => 0;

            /// <summary>Every attached list binds its rows again at once.</summary>
            public void NotifyDataSetChanged()
            {
                // Each attached list rebinds synchronously here, whereas AndroidX marks the data
                // as changed and rebinds on the next layout pass.
                foreach (var recyclerView in RecyclerViews.ToArray())
                {
                    recyclerView.Populate();
                }
            }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new ArgumentException("itemView may not be null");
            }

            public View ItemView { get; }

            public int AdapterPosition { get; internal set; } = NoPosition;

            public int ItemViewType { get; internal set; }
        }

        /// <summary>
        /// Empty here, so a layout manager neither measures nor places rows and any instance just
        /// lets Populate run; in AndroidX it lays out and recycles them.
        /// </summary>
        public abstract class LayoutManager : Java.Lang.Object
        {
        }
    }

    /// <summary>Rows are children in adapter order, top to bottom.</summary>
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context)
        {
        }
    }

    /// <summary>Swipes and drags of rows are reported to the Callback; the host swipes with RecyclerView.SwipeItem.</summary>
    public class ItemTouchHelper : Java.Lang.Object
    {
        public const int Up = 1;
        public const int Down = 2;
        public const int Left = 4;
        public const int Right = 8;
        public const int Start = Left << 2;
        public const int End = Right << 2;

        private RecyclerView _recyclerView;

        public ItemTouchHelper(Callback callback)
        {
            TouchCallback = callback;
        }

        internal Callback TouchCallback { get; }

        /// <summary>
        /// Only links the helper and the list, so swipes come from SwipeItem alone; attaching in
        /// AndroidX installs touch listeners and an item decoration.
        /// </summary>
        public virtual void AttachToRecyclerView(RecyclerView recyclerView)
        {
            if (_recyclerView != null && _recyclerView.ItemTouchHelper == this)
            {
                _recyclerView.ItemTouchHelper = null;
            }
            _recyclerView = recyclerView;
            if (recyclerView != null)
            {
                recyclerView.ItemTouchHelper = this;
            }
        }

        public abstract class Callback : Java.Lang.Object
        {
            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);

            /// <summary>
            /// Nothing in this stub calls OnMove, so drags are not reported, unlike AndroidX, which
            /// calls it while a row is dragged over another.
            /// </summary>
            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);

            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);

            public virtual bool IsItemViewSwipeEnabled => true;

            /// <summary>Idle flags in the low byte, swipe flags in the second, drag flags in the third.</summary>
            public static int MakeMovementFlags(int dragFlags, int swipeFlags) => swipeFlags | dragFlags | swipeFlags << 8 | dragFlags << 16;
        }
    }
}
