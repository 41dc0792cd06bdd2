/*
 * Adapts Android view, menu, preference, pager and text events into Rx observables, plus a helper
 * for showing or hiding views. Each Observe method wraps one event with
 * Observable.FromEventPattern, so the handler is attached only when a subscriber arrives and
 * detached when that subscription is disposed, and each subscriber gets its own handler. The
 * sequences never complete or fail on their own, so callers must dispose their subscriptions, for
 * example when a view is torn down, to stop the event holding the handler.
 */
using System;
using System.Reactive.Linq;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Preference;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.AppBar;
using Google.Android.Material.Navigation;

namespace Calculator2.Droid.Views
{
    internal static class ViewExtensions
    {
        /// <summary>
        /// Hidden views use Gone rather than Invisible, so they stop taking layout space and
        /// neighbouring views move into it.
        /// </summary>
        public static void SetVisibility(this View view, bool visible) => view.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;

        /// <summary>
        /// Emits the clicked view itself rather than event args, typed as the caller's view type,
        /// so a subscriber on several merged buttons can tell which one was pressed.
        /// </summary>
        public static IObservable<T> ObserveClick<T>(this T view)
            where T : View
        {
            // Click carries plain EventArgs, so the non-generic FromEventPattern overload is
            // enough here.
            return
                Observable
                    .FromEventPattern(
                        h => view.Click += h,
                        h => view.Click -= h
                    )
                    .Select(
                        pattern => (T) pattern.Sender
                    );
        }

        public static IObservable<T> ObserveLongClick<T>(this T view)
            where T : View
        {
            // Like ObserveClick, emits the view and discards the event args.
            return
                Observable
                    .FromEventPattern<View.LongClickEventArgs>(
                        h => view.LongClick += h,
                        h => view.LongClick -= h
                    )
                    .Select(
                        pattern => (T) pattern.Sender
                    );
        }

        /// <summary>
        /// Emits the args rather than the sender, since the tapped menu item is carried in them.
        /// </summary>
        public static IObservable<global::AndroidX.AppCompat.Widget.Toolbar.MenuItemClickEventArgs> ObserveMenuItemClick(this MaterialToolbar toolbar)
        {
            // The global:: prefix and full namespace pick the AppCompat Toolbar, since
            // Android.Widget also declares a Toolbar type and both namespaces are imported.
            return
                Observable
                    .FromEventPattern<global::AndroidX.AppCompat.Widget.Toolbar.MenuItemClickEventArgs>(
                        h => toolbar.MenuItemClick += h,
                        h => toolbar.MenuItemClick -= h
                    )
                    .Select(
                        pattern => pattern.EventArgs
                    );
        }

        /// <summary>
        /// Fully qualified for the same reason: Android.Widget also has a PopupMenu.
        /// </summary>
        public static IObservable<global::AndroidX.AppCompat.Widget.PopupMenu.MenuItemClickEventArgs> ObservePopupMenuItemClick(this global::AndroidX.AppCompat.Widget.PopupMenu popupMenu)
        {
            return
                Observable
                    .FromEventPattern<global::AndroidX.AppCompat.Widget.PopupMenu.MenuItemClickEventArgs>(
                        h => popupMenu.MenuItemClick += h,
                        h => popupMenu.MenuItemClick -= h
                    )
                    .Select(
                        pattern => pattern.EventArgs
                    );
        }

        /// <summary>
        /// The args hold the preference and its proposed new value; the event is raised when the
        /// change is offered, before it is stored.
        /// </summary>
        public static IObservable<AndroidX.Preference.Preference.PreferenceChangeEventArgs> ObservePreferenceChange(this AndroidX.Preference.Preference preference)
        {
            return
                Observable
                    .FromEventPattern<AndroidX.Preference.Preference.PreferenceChangeEventArgs>(
                        h => preference.PreferenceChange += h,
                        h => preference.PreferenceChange -= h
                    )
                    .Select(
                        pattern => pattern.EventArgs
                    );
        }

        /// <summary>
        /// Emits child taps in an expandable list; the args carry the group and child positions.
        /// </summary>
        public static IObservable<ExpandableListView.ChildClickEventArgs> ObserveChildClick(this ExpandableListView listView)
        {
            return
                Observable
                    .FromEventPattern<ExpandableListView.ChildClickEventArgs>(
                        h => listView.ChildClick += h,
                        h => listView.ChildClick -= h
                    )
                    .Select(
                        pattern => pattern.EventArgs
                    );
        }

        public static IObservable<AdapterView.ItemClickEventArgs> ObserveItemClick(this AdapterView adapterView)
        {
            return
                Observable
                    .FromEventPattern<AdapterView.ItemClickEventArgs>(
                        h => adapterView.ItemClick += h,
                        h => adapterView.ItemClick -= h
                    )
                    .Select(
                        pattern => pattern.EventArgs
                    );
        }

        /// <summary>
        /// Fires on ItemClick, which an AutoCompleteTextView raises when an entry in its dropdown
        /// is tapped.
        /// </summary>
        public static IObservable<AdapterView.ItemClickEventArgs> ObserveItemSelected(this AutoCompleteTextView adapterView)
        {
            return
                Observable
                    .FromEventPattern<AdapterView.ItemClickEventArgs>(
                        h => adapterView.ItemClick += h,
                        h => adapterView.ItemClick -= h
                    )
                    .Select(
                        pattern => pattern.EventArgs
                    );
        }

        /// <summary>
        /// Fires whenever the view's bounds change during layout; the args carry the old and new
        /// edges, so size changes can be measured.
        /// </summary>
        public static IObservable<View.LayoutChangeEventArgs> ObserveLayoutChange(this View view)
        {
            return
                Observable
                    .FromEventPattern<View.LayoutChangeEventArgs>(
                        h => view.LayoutChange += h,
                        h => view.LayoutChange -= h
                    )
                    .Select(
                        pattern => pattern.EventArgs
                    );
        }

        /// <summary>
        /// The args carry the newly selected page position, matching the adapter's positions.
        /// </summary>
        public static IObservable<ViewPager.PageSelectedEventArgs> ObservePageSelected(this ViewPager viewPager)
        {
            return
                Observable
                    .FromEventPattern<ViewPager.PageSelectedEventArgs>(
                        h => viewPager.PageSelected += h,
                        h => viewPager.PageSelected -= h
                    )
                    .Select(
                        pattern => pattern.EventArgs
                    );
        }

        public static IObservable<TextChangedEventArgs> ObserveTextChanged(this TextView textView)
        {
            return
                Observable
                    .FromEventPattern<TextChangedEventArgs>(
                        h => textView.TextChanged += h,
                        h => textView.TextChanged -= h
                    )
                    .Select(
                        pattern => pattern.EventArgs
                    );
        }

        /// <summary>
        /// EditText derives from TextView, so this overload is chosen for EditText receivers and
        /// behaves the same way.
        /// </summary>
        public static IObservable<TextChangedEventArgs> ObserveTextChanged(this EditText editText)
        {
            return
                Observable
                    .FromEventPattern<TextChangedEventArgs>(
                        h => editText.TextChanged += h,
                        h => editText.TextChanged -= h
                    )
                    .Select(
                        pattern => pattern.EventArgs
                    );
        }

        /// <summary>
        /// Emits the args of the selected navigation menu item.
        /// </summary>
        public static IObservable<NavigationView.NavigationItemSelectedEventArgs> ObserveNavigationItemSelected(this NavigationView navigationView)
        {
            return
                Observable
                    .FromEventPattern<NavigationView.NavigationItemSelectedEventArgs>(
                        h => navigationView.NavigationItemSelected += h,
                        h => navigationView.NavigationItemSelected -= h
                    )
                    .Select(
                        pattern => pattern.EventArgs
                    );
        }
    }
}
