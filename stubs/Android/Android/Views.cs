// Stand-in for Android.Views (View, ViewGroup, ViewStub, ViewPropertyAnimator, KeyEvent) of Mono.Android: an in-memory view tree.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Animation;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        private int _left, _top, _right, _bottom;
        private bool _focused;

        public View(Context context)
        {
            Context = context;
        }

        /// <summary>Reads android:id, android:visibility and android:enabled, as the framework does.</summary>
        public View(Context context, IAttributeSet attrs) : this(context)
        {
            // Only id, visibility and enabled are read; Android's View also applies attributes
            // such as alpha, padding, clickable and focusable, which are ignored here.
            if (attrs == null)
            {
                return;
            }
            Id = ResourceTable.GetId(AndroidAttribute(attrs, "id")) is var id && id != 0 ? id : NoId;
            switch (AndroidAttribute(attrs, "visibility"))
            {
                case "gone": Visibility = ViewStates.Gone; break;
                case "invisible": Visibility = ViewStates.Invisible; break;
            }
            if (AndroidAttribute(attrs, "enabled") == "false")
            {
                Enabled = false;
            }
        }

        /// <summary>Stand-in only: the value of an attribute in the android namespace.</summary>
        protected static string AndroidAttribute(IAttributeSet attrs, string name) =>
            attrs?.GetAttributeValue("http://schemas.android.com/apk/res/android", name);

        public Context Context { get; }
        public virtual int Id { get; set; } = NoId;
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public virtual bool Selected { get; set; }
        public virtual float Alpha { get; set; } = 1f;
        public virtual float TranslationX { get; set; }
        public virtual float TranslationY { get; set; }
        public ViewGroup Parent { get; internal set; }
        public int Width => _right - _left;
        public int Height => _bottom - _top;

        /// <summary>True when this view and all its ancestors are visible.</summary>
        public bool IsShown => Visibility == ViewStates.Visible && (Parent == null || Parent.IsShown);

        public bool IsFocused => _focused;
        public virtual bool HasFocus => _focused;

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;

        public static View Inflate(Context context, int resource, ViewGroup root) =>
            LayoutInflater.From(context).Inflate(resource, root);

        /// <summary>Raises Click; true when a handler was attached.</summary>
        public bool PerformClick()
        {
            var handler = Click;
            handler?.Invoke(this, EventArgs.Empty);
            return handler != null;
        }

        /// <summary>Raises LongClick; true when a handler was attached.</summary>
        public bool PerformLongClick()
        {
            var handler = LongClick;
            handler?.Invoke(this, new LongClickEventArgs(true));
            return handler != null;
        }

        public bool RequestFocus()
        {
            // Focus is always granted here, even to a hidden, disabled or non-focusable view, and
            // every other view in the tree loses it; Android returns false for a view that cannot
            // take focus.
            var root = this;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            foreach (var view in root.DescendantsAndSelf())
            {
                view._focused = false;
            }
            _focused = true;
            return true;
        }

        /// <summary>This view and, for a ViewGroup, all its descendants, depth-first.</summary>
        internal virtual IEnumerable<View> DescendantsAndSelf()
        {
            yield return this;
        }

        public View FindViewById(int id) => id == NoId ? null : FindViewTraversal(id);

        public T FindViewById<T>(int id) where T : View => (T) FindViewById(id);

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        public virtual float GetX() => _left + TranslationX;
        public virtual float GetY() => _top + TranslationY;
        public virtual void SetX(float x) => TranslationX = x - _left;
        public virtual void SetY(float y) => TranslationY = y - _top;

        /// <summary>Places the view; a change of size calls OnSizeChanged, and LayoutChange is raised.</summary>
        public void Layout(int l, int t, int r, int b)
        {
            int oldL = _left, oldT = _top, oldR = _right, oldB = _bottom;
            _left = l;
            _top = t;
            _right = r;
            _bottom = b;
            if (r - l != oldR - oldL || b - t != oldB - oldT)
            {
                OnSizeChanged(r - l, b - t, oldR - oldL, oldB - oldT);
            }
            LayoutChange?.Invoke(this, new LayoutChangeEventArgs(l, t, r, b, oldL, oldT, oldR, oldB));
        }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
        }

        public int ScrollX { get; private set; }
        public int ScrollY { get; private set; }

        public virtual void ScrollTo(int x, int y)
        {
            // Only the offsets are stored; Android also calls onScrollChanged when they change,
            // which never happens here.
            ScrollX = x;
            ScrollY = y;
        }

        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);

        /// <summary>Animations take no time here: the end state is reached at once.</summary>
        public virtual void StartAnimation(Animations.Animation animation) => animation.Run(this);

        public override string ToString() =>
            GetType().Name + (Id == NoId ? string.Empty : " #" + (ResourceTable.GetName(Id) ?? Id.ToString()));

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class LayoutChangeEventArgs : EventArgs
        {
            public LayoutChangeEventArgs(int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
            {
                Left = left; Top = top; Right = right; Bottom = bottom;
                OldLeft = oldLeft; OldTop = oldTop; OldRight = oldRight; OldBottom = oldBottom;
            }

            public int Left { get; }
            public int Top { get; }
            public int Right { get; }
            public int Bottom { get; }
            public int OldLeft { get; }
            public int OldTop { get; }
            public int OldRight { get; }
            public int OldBottom { get; }
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public int IndexOfChild(View child) => _children.IndexOf(child);

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null)
            {
                throw new InvalidOperationException("The specified child already has a parent. You must call RemoveView() on the child's parent first.");
            }
            // An index past the end appends the child here, whereas Android throws
            // IndexOutOfBoundsException; only a negative index appends there.
            if (index < 0 || index > _children.Count)
            {
                _children.Add(child);
            }
            else
            {
                _children.Insert(index, child);
            }
            child.Parent = this;
        }

        public virtual void RemoveView(View view)
        {
            if (_children.Remove(view))
            {
                view.Parent = null;
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children)
            {
                child.Parent = null;
            }
            _children.Clear();
        }

        internal override IEnumerable<View> DescendantsAndSelf()
        {
            yield return this;
            foreach (var view in _children.ToList().SelectMany(c => c.DescendantsAndSelf()))
            {
                yield return view;
            }
        }

        public override bool HasFocus => DescendantsAndSelf().Any(v => v.IsFocused);

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
            {
                return this;
            }
            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    /// <summary>A placeholder that Inflate() replaces by the layout named in android:layout.</summary>
    public sealed class ViewStub : View
    {
        public ViewStub(Context context) : base(context)
        {
            base.Visibility = ViewStates.Gone;
        }

        public ViewStub(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            base.Visibility = ViewStates.Gone;
            LayoutResource = ResourceTable.GetId(AndroidAttribute(attrs, "layout"));
            InflatedId = ResourceTable.GetId(AndroidAttribute(attrs, "inflatedId")) is var id && id != 0 ? id : NoId;
        }

        public int LayoutResource { get; set; }
        public int InflatedId { get; set; }

        /// <summary>Making a stub visible inflates it, as on the device.</summary>
        public override ViewStates Visibility
        {
            get => base.Visibility;
            set
            {
                // With no parent the value is just stored, whereas Android's ViewStub still tries
                // to inflate and throws for the missing parent.
                if (value != ViewStates.Gone && Parent != null)
                {
                    Inflate().Visibility = value;
                }
                else
                {
                    base.Visibility = value;
                }
            }
        }

        public View Inflate()
        {
            var parent = Parent ?? throw new InvalidOperationException("ViewStub must have a non-null ViewGroup viewParent");
            if (LayoutResource == 0)
            {
                throw new ArgumentException("ViewStub must have a valid layoutResource");
            }
            var view = LayoutInflater.From(Context).Inflate(LayoutResource, parent, false);
            if (InflatedId != NoId)
            {
                view.Id = InflatedId;
            }
            var index = parent.IndexOfChild(this);
            parent.RemoveView(this);
            parent.AddView(view, index);
            return view;
        }
    }

    /// <summary>Animations take no time here: each property gets its end value at once.</summary>
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        private readonly View _view;

        public ViewPropertyAnimator(View view)
        {
            _view = view;
        }

        public ViewPropertyAnimator Alpha(float value)
        {
            _view.Alpha = value;
            return this;
        }

        public ViewPropertyAnimator TranslationX(float value)
        {
            _view.TranslationX = value;
            return this;
        }

        public ViewPropertyAnimator TranslationY(float value)
        {
            _view.TranslationY = value;
            return this;
        }

        /// <summary>
        /// The duration and interpolator are ignored and Start does nothing, since each property
        /// was already set when its method ran.
        /// </summary>
        public ViewPropertyAnimator SetDuration(long duration) => this;

        public ViewPropertyAnimator SetInterpolator(ITimeInterpolator interpolator) => this;

        public void Start()
        {
        }
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1,
        Multiple = 2
    }

    /// <summary>Android's values for the keys that type no character.</summary>
    public enum Keycode
    {
        Del = 67,
        Escape = 111
    }

    public class KeyEvent : Java.Lang.Object
    {
        /// <summary>Stand-in only: a key event for a typed character.</summary>
        public KeyEvent(KeyEventActions action, char c)
        {
            Action = action;
            UnicodeChar = c;
        }

        /// <summary>A key that types no character, so UnicodeChar is 0.</summary>
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
        public int UnicodeChar { get; }
    }
}
