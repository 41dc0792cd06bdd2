// Stand-in for AndroidX.Fragment.App (Fragment, DialogFragment, FragmentActivity, FragmentManager, FragmentTransaction, FragmentPagerAdapter); transactions run at commit.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace AndroidX.Fragment.App
{
    /// <summary>
    /// Imitates AndroidX fragments, but with immediate effect. A transaction keeps its operations
    /// in order and runs them at commit. The manager adds a fragment by creating its view inside a
    /// container found by id, either in the activity or in the parent fragment's view. Removal and
    /// activity destruction tear views down with child fragments first. The pager adapter adds each
    /// page's fragment in the same way.
    /// </summary>
    public class Fragment : Java.Lang.Object
    {
        private FragmentManager _childFragmentManager;

        public Fragment()
        {
        }

        /// <summary>The manager the fragment is added to; null when it is not added.</summary>
        internal FragmentManager Manager { get; set; }
        internal ViewGroup Container { get; set; }

        public FragmentActivity Activity => Manager?.Activity;
        public Context Context => Activity;
        public Fragment ParentFragment => Manager?.Parent;
        public View View { get; private set; }
        public Resources Resources => (Context ?? throw new InvalidOperationException($"Fragment {this} not attached to a context.")).Resources;
        public LayoutInflater LayoutInflater => LayoutInflater.From(Context);

        public FragmentManager ChildFragmentManager =>
            _childFragmentManager ??= new FragmentManager(Activity ?? throw new InvalidOperationException($"Fragment {this} has not been attached yet."), this);

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnDestroyView()
        {
        }

        internal void PerformCreateView(ViewGroup container)
        {
            // The saved state is always passed as null here, even when a fragment is shown again.
            View = OnCreateView(LayoutInflater, container, null);
            if (View != null)
            {
                container?.AddView(View);
            }
        }

        /// <summary>Child fragments lose their views first, as on the device.</summary>
        internal void PerformDestroyView()
        {
            _childFragmentManager?.DestroyViews();
            var view = View;
            OnDestroyView();
            View = null;
            view?.Parent?.RemoveView(view);
        }
    }

    public class DialogFragment : Fragment
    {
    }

    public class FragmentActivity : Activity
    {
        private FragmentManager _fragmentManager;

        public virtual FragmentManager SupportFragmentManager => _fragmentManager ??= new FragmentManager(this, null);

        /// <summary>The fragments' views are destroyed with the activity.</summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            _fragmentManager?.RemoveAll();
        }
    }

    /// <summary>The fragments of an activity, or the child fragments of a fragment (Parent).</summary>
    public class FragmentManager : Java.Lang.Object
    {
        private readonly List<Fragment> _added = new List<Fragment>();

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            Activity = activity;
            Parent = parent;
        }

        internal FragmentActivity Activity { get; }
        internal Fragment Parent { get; }

        public virtual FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal ViewGroup FindContainer(int containerViewId)
        {
            var view = Parent == null ? Activity.FindViewById(containerViewId) : Parent.View?.FindViewById(containerViewId);
            return view as ViewGroup ?? throw new ArgumentException(
                $"No view found for id 0x{containerViewId:x} ({Android.Runtime.ResourceTable.GetName(containerViewId)}) for fragment");
        }

        internal void Add(ViewGroup container, Fragment fragment)
        {
            if (fragment.Manager != null)
            {
                throw new InvalidOperationException($"Fragment already added: {fragment}");
            }
            fragment.Manager = this;
            fragment.Container = container;
            _added.Add(fragment);
            fragment.PerformCreateView(container);
        }

        internal void Replace(int containerViewId, Fragment fragment)
        {
            var container = FindContainer(containerViewId);
            foreach (var old in _added.Where(f => f.Container == container && f != fragment).ToList())
            {
                Remove(old);
            }
            if (fragment.Manager == null)
            {
                Add(container, fragment);
            }
        }

        internal void Remove(Fragment fragment)
        {
            if (!_added.Remove(fragment))
            {
                return;
            }
            if (fragment.View != null)
            {
                fragment.PerformDestroyView();
            }
            fragment.Manager = null;
            fragment.Container = null;
        }

        internal void DestroyViews()
        {
            foreach (var fragment in _added.Where(f => f.View != null).ToList())
            {
                fragment.PerformDestroyView();
            }
        }

        internal void RemoveAll()
        {
            foreach (var fragment in _added.ToList())
            {
                Remove(fragment);
            }
        }
    }

    /// <summary>Operations are kept in order and run when the transaction is committed.</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private readonly List<Action> _operations = new List<Action>();
        private bool _committed;

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        public virtual FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            _operations.Add(() => _manager.Replace(containerViewId, fragment));
            return this;
        }

        public virtual FragmentTransaction Remove(Fragment fragment)
        {
            _operations.Add(() => _manager.Remove(fragment));
            return this;
        }

        public virtual int CommitAllowingStateLoss()
        {
            if (_committed)
            {
                throw new InvalidOperationException("commit already called");
            }
            _committed = true;
            // The operations run at once, unlike AndroidX, which schedules a commit to run later
            // on the main thread.
            foreach (var operation in _operations)
            {
                operation();
            }
            return -1;
        }
    }

    /// <summary>Each page is the view of the adapter's fragment, added to the pager through the manager.</summary>
    public abstract class FragmentPagerAdapter : PagerAdapter
    {
        private readonly FragmentManager _fragmentManager;

        protected FragmentPagerAdapter(FragmentManager fm)
        {
            _fragmentManager = fm;
        }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = GetItem(position);
            if (fragment.Manager == null)
            {
                _fragmentManager.Add(container, fragment);
            }
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            if (@object is Fragment fragment && fragment.View != null)
            {
                fragment.PerformDestroyView();
            }
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => @object is Fragment fragment && fragment.View == view;
    }
}
