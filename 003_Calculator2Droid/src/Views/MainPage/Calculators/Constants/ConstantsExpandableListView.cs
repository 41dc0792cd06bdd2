/*
 * Expandable list that, once bound, shows a GroupedConstantsViewModel's constant groups through
 * ConstantsExpandableListAdapter. It turns each tap on a child row into SelectConstantCommand,
 * passing the tapped constant. BindTo must run before any tap can select anything. Dispose ends
 * the click subscription and releases the adapter.
 */
using System;
using System.Reactive.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Calculator2.Common;
using Calculator2.Views.MainPage.Calculators.Constants;

namespace Calculator2.Droid.Views.MainPage.Calculators.Constants {
    internal sealed class ConstantsExpandableListView : ExpandableListView {
        private ConstantsExpandableListAdapter _adapter;

        private IDisposable _subscription;
        private GroupedConstantsViewModel _viewModel;

        public ConstantsExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) {}

        public void BindTo(GroupedConstantsViewModel viewModel, LayoutInflater inflater) {
            _viewModel = viewModel;
            _adapter = new ConstantsExpandableListAdapter(inflater, viewModel.ConstantGroupViewModels);
            SetAdapter(_adapter);

            // The click's group and child positions index the same list the adapter draws from.
            // For example, a tap on group 1, child 3 selects ConstantGroupViewModels[1][3], the
            // constant shown on that row.
            _subscription = this
               .ObserveChildClick()
               .Select(e => _viewModel.ConstantGroupViewModels[e.GroupPosition][e.ChildPosition])
               .Subscribe(vm => _viewModel.SelectConstantCommand.Execute(vm));
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Both fields stay null if BindTo never ran, hence the null-conditional calls.
                _subscription?.Dispose();
                _adapter?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
