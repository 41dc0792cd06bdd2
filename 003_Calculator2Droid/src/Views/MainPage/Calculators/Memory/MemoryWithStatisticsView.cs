/*
 * A tabbed pager holding two fragments, the memory list and the statistics list, with the
 * statistics tab title taken from an XML attribute. The constructor reads that attribute, inflates
 * the layout and ties the tab strip to the pager; BindTo then creates both fragments, installs
 * them in a pager adapter on the given FragmentManager and forwards each page selection to the
 * calculator view model. Dispose undoes BindTo: it stops the page subscription, removes both
 * fragments from the manager, then disposes the pager and fragments.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Droid.Views.Resources;
using Calculator2.Views.MainPage.Calculators;
using Calculator2.Views.MainPage.Calculators.Memory;
using Google.Android.Material.Tabs;

namespace Calculator2.Droid.Views.MainPage.Calculators.Memory
{
    internal sealed class MemoryWithStatisticsView : FrameLayout
    {
        private readonly ViewPager _viewPager;
        private readonly string _headerKey;
        private FragmentManager _fragmentManager;
        private MemoryFragment _memoryFragment;
        private StatisticsFragment _statisticsFragment;
        private IDisposable _subscription;

        public MemoryWithStatisticsView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Android.Content.Res.TypedArray styledAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.MemoryWithStatisticsView, 0, 0);
            // Holds a resource key, not display text; it is resolved to a localised string in
            // BindTo.
            _headerKey = styledAttributes.GetString(Resource.Styleable.MemoryWithStatisticsView_statisticsHeader);
            // The TypedArray must be recycled once read.
            styledAttributes.Recycle();
            
            View view = View.Inflate(Context, Resource.Layout.memory_with_statistics, this);

            _viewPager = view.FindViewById<ViewPager>(Resource.Id.memoryWithStatisticsViewViewPager);

            using (TabLayout tabLayout = FindViewById<TabLayout>(Resource.Id.memoryWithStatisticsViewTabLayout))
            {
                tabLayout.SetupWithViewPager(_viewPager);
            }
        }

        public void BindTo(CalculatorViewModel viewModel, FragmentManager fragmentManager)
        {
            _fragmentManager = fragmentManager;
            _memoryFragment = new MemoryFragment();
            _statisticsFragment = new StatisticsFragment();

            ViewPagerAdapter viewPagerAdapter = new ViewPagerAdapter(fragmentManager);
            viewPagerAdapter.AddFragment(_memoryFragment, AndroidResourceLoader.GetLocalisedString("MemoryViewValuesHeader"));
            // Pages are added in this order, so memory is page 0 and statistics is page 1.
            viewPagerAdapter.AddFragment(_statisticsFragment, AndroidResourceLoader.GetLocalisedString(_headerKey));

            _viewPager.Adapter = viewPagerAdapter;

            _subscription = _viewPager.ObservePageSelected()
                .Subscribe(e => viewModel.ChangeMemoryContent((MemoryContent) e.Position));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _subscription?.Dispose();

                if (_fragmentManager != null)
                {
                    FragmentTransaction transaction = _fragmentManager.BeginTransaction()
                        .Remove(_memoryFragment)
                        .Remove(_statisticsFragment);

                    // CommitAllowingStateLoss lets the removal go through even if the host has
                    // already saved its state, where a plain Commit would throw.
                    transaction.CommitAllowingStateLoss();
                }
                
                _viewPager.Dispose();
                _memoryFragment?.Dispose();
                _statisticsFragment?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
