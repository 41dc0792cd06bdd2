// Stand-in for AndroidX.Core.View.GravityCompat, AndroidX.DrawerLayout.Widget.DrawerLayout, AndroidX.GridLayout.Widget.GridLayout and AndroidX.Preference.Preference.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.Core.View
{
    public static class GravityCompat
    {
        public const int Start = 0x00800003;
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    /// <summary>The first child is the content; the children after it form the drawer, shown only while it is open.</summary>
    public class DrawerLayout : ViewGroup
    {
        private readonly List<IDrawerListener> _listeners = new List<IDrawerListener>();
        private bool _open;

        public DrawerLayout(Context context) : base(context)
        {
        }

        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override void AddView(View child, int index)
        {
            base.AddView(child, index);
            UpdateDrawers();
        }

        /// <summary>There is one drawer here, whatever the gravity.</summary>
        public virtual bool IsDrawerOpen(int drawerGravity) => _open;

        /// <summary>
        /// The gravity is ignored here, while AndroidX opens the drawer with that gravity and
        /// throws when no drawer has it.
        /// </summary>
        public virtual void OpenDrawer(int gravity) => SetOpen(true);

        public virtual void CloseDrawers() => SetOpen(false);

        public virtual void AddDrawerListener(IDrawerListener listener) => _listeners.Add(listener);

        private void SetOpen(bool open)
        {
            if (open == _open)
            {
                return;
            }
            _open = open;
            UpdateDrawers();
            var drawer = ChildCount > 1 ? GetChildAt(1) : null;
            foreach (var listener in _listeners.ToArray())
            {
                // One slide call at the final offset and no OnDrawerStateChanged calls, whereas
                // AndroidX animates the drawer, reporting offsets between 0 and 1 and each state
                // change.
                listener.OnDrawerSlide(drawer, open ? 1f : 0f);
                if (open)
                {
                    listener.OnDrawerOpened(drawer);
                }
                else
                {
                    listener.OnDrawerClosed(drawer);
                }
            }
        }

        private void UpdateDrawers()
        {
            for (var i = 1; i < ChildCount; i++)
            {
                GetChildAt(i).Visibility = _open ? ViewStates.Visible : ViewStates.Invisible;
            }
        }

        public interface IDrawerListener
        {
            void OnDrawerClosed(View drawerView);
            void OnDrawerOpened(View drawerView);
            void OnDrawerSlide(View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }
    }
}

namespace AndroidX.GridLayout.Widget
{
    public class GridLayout : ViewGroup
    {
        public GridLayout(Context context) : base(context)
        {
        }

        public GridLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace AndroidX.Preference
{
    public class Preference : Java.Lang.Object
    {
        public Preference(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public event EventHandler<PreferenceChangeEventArgs> PreferenceChange;

        /// <summary>Asks the listeners; true when the new value may be stored.</summary>
        public bool CallChangeListener(Java.Lang.Object newValue)
        {
            var args = new PreferenceChangeEventArgs(true, this, newValue);
            PreferenceChange?.Invoke(this, args);
            return args.Handled;
        }

        public class PreferenceChangeEventArgs : EventArgs
        {
            public PreferenceChangeEventArgs(bool handled, Preference preference, Java.Lang.Object newValue)
            {
                Handled = handled;
                Preference = preference;
                NewValue = newValue;
            }

            public bool Handled { get; set; }
            public Preference Preference { get; }
            public Java.Lang.Object NewValue { get; }
        }
    }
}
