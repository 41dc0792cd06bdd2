/*
 * Feeds a fixed, ordered set of fragments and their tab titles to a ViewPager, with positions
 * indexing two parallel lists that AddFragment keeps the same length.
 */
using System.Collections.Generic;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Java.Lang;
using String = Java.Lang.String;

namespace Calculator2.Droid.Views
{
    internal sealed class ViewPagerAdapter : FragmentPagerAdapter
    {
        private readonly List<Fragment> _fragmentList = new List<Fragment>();
        private readonly List<string> _fragmentTitleList = new List<string>();

        public ViewPagerAdapter(FragmentManager manager) : base(manager)
        {
        }

        public override int Count
        {
            get { return _fragmentList.Count; }
        }

        /// <summary>
        /// A position at or beyond Count throws from the list indexer.
        /// </summary>
        public override Fragment GetItem(int position)
        {
            return _fragmentList[position];
        }

        public void AddFragment(Fragment fragment, string title)
        {
            _fragmentList.Add(fragment);
            _fragmentTitleList.Add(title);
        }

        /// <summary>
        /// Wraps the title as a Java string, since the pager reads titles as ICharSequence.
        /// </summary>
        public override ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(_fragmentTitleList[position]);
        }
    }
}
