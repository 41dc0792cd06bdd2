/*
 * An ExpandableListView of grouped units whose BindTo installs an adapter over the view model's
 * groups and turns each child tap into the view model's UnitCommand for the tapped unit; Dispose
 * ends the tap subscription and the adapter.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Calculator2.Views.MainPage.Calculators.Units.GroupedUnits;

namespace Calculator2.Droid.Views.MainPage.Calculators.Units.GroupedUnits
{
    internal sealed class UnitsExpandableListView : ExpandableListView
    {
        private UnitsExpandableListAdapter _adapter;
        private IDisposable _subscription;

        public UnitsExpandableListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public void BindTo(GroupedUnitsViewModel viewModel, LayoutInflater inflater)
        {
            _adapter = new UnitsExpandableListAdapter(inflater, viewModel.UnitGroupViewModels);
            SetAdapter(_adapter);

            _subscription = this.ObserveChildClick()
                .Subscribe(e =>
                {
                    // The adapter reads the same UnitGroupViewModels list, so tap positions index
                    // it directly: tapping the third unit of the first group gives [0][2].
                    UnitViewModel unitViewModel = viewModel.UnitGroupViewModels[e.GroupPosition][e.ChildPosition];
                    viewModel.UnitCommand.Execute(unitViewModel);
                });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _subscription?.Dispose();
                _adapter?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
