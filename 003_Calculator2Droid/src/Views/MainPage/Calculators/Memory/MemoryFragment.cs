/*
 * Shows the memory list as a fragment: OnCreateView inflates the memory layout, finds its
 * MemoryListView and binds it to the memory view model taken from the parent fragment, and Dispose
 * releases that list view.
 */
using System;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;

namespace Calculator2.Droid.Views.MainPage.Calculators.Memory
{
    internal sealed class MemoryFragment : Fragment
    {
        private MemoryListView _memoryListView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.memory, container, attachToRoot: false);

            _memoryListView = view.FindViewById<MemoryListView>(Resource.Id.memoryRecyclerView);
            // The parent fragment must implement IMemoryFragmentParent; a fragment hosted any
            // other way fails this cast.
            _memoryListView.BindTo(((IMemoryFragmentParent) ParentFragment).MemoryViewModel);

            return view;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _memoryListView?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
