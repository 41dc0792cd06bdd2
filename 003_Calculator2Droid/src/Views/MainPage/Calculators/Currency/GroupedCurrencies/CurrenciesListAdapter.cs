/*
 * Supplies currencies to a fast-scrolling ListView. Rows come from the flat CurrencyViewModels
 * list, and the section index comes from FilledCurrencyGroupViewModels, whose keys are the section
 * labels. The labels are copied once at construction, while any currency property change calls
 * NotifyDataSetChanged to redraw the rows. The two section methods translate between the flat list
 * and the groups by finding view-model instances. They depend on each group holding the same
 * objects that appear in the flat list.
 */
using System;
using Android.Views;
using Calculator2.Common;
using Calculator2.Droid.Widgets;
using Calculator2.Views.MainPage.Calculators.Currency;
using Calculator2.Views.MainPage.Calculators.Currency.GroupedCurrencies;

namespace Calculator2.Droid.Views.MainPage.Calculators.Currency.GroupedCurrencies {
    internal sealed class CurrenciesListAdapter : Android.Widget.BaseAdapter<CurrencyViewModel>, Android.Widget.ISectionIndexer {
        private readonly LayoutInflater _layoutInflater;
        private readonly Java.Lang.Object[] _sectionsObjects;
        private readonly IDisposable _subscription;
        private readonly GroupedCurrenciesViewModel _viewModel;

        public CurrenciesListAdapter(LayoutInflater layoutInflater, GroupedCurrenciesViewModel viewModel) {
            _layoutInflater = layoutInflater;
            _viewModel = viewModel;
            _subscription = viewModel.CurrencyViewModels.ObserveAllPropertyChanges().Subscribe(p => this.NotifyDataSetChanged());

            // The sections array has one entry per group and is built once, so groups added later
            // get no label.
            _sectionsObjects = new Java.Lang.Object[viewModel.FilledCurrencyGroupViewModels.Count];
            for (var i = 0; i < _sectionsObjects.Length; i++) {
                _sectionsObjects[i] = viewModel.FilledCurrencyGroupViewModels[i].Key;
            }
        }

        public override int Count => _viewModel.CurrencyViewModels.Count;

        public override CurrencyViewModel this[int position] => _viewModel.CurrencyViewModels[position];

        public int GetPositionForSection(int sectionIndex) {
            // Index [0] requires every group to have at least one member. For example, if section
            // 2's first currency sits at index 15 of the flat list, the method returns 15. It
            // returns -1 if that currency is missing from the flat list.
            var currencyViewModel = _viewModel.FilledCurrencyGroupViewModels[sectionIndex][0];
            return _viewModel.CurrencyViewModels.IndexOf(currencyViewModel);
        }

        public int GetSectionForPosition(int position) {
            var currencyViewModel = _viewModel.CurrencyViewModels[position];
            // This is a linear scan over the groups and returns the first group containing the
            // currency. It returns -1 if no group contains it.
            return _viewModel.FilledCurrencyGroupViewModels.FindIndex(g => g.Contains(currencyViewModel));
        }

        public Java.Lang.Object[] GetSections() {
            return _sectionsObjects;
        }

        public override long GetItemId(int position) {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent) {
            // A recycled row is refilled with every field, and a new one is inflated without a
            // parent.
            var row = convertView ?? _layoutInflater.Inflate(Resource.Layout.currency_list_item, null);

            var currencyViewModel = _viewModel.CurrencyViewModels[position];

            // Each using block releases only the managed wrapper; the native view keeps the value
            // just set.
            using (var nameTextView = row.FindViewById<Android.Widget.TextView>(Resource.Id.currency_list_item_name_text_view)) {
                nameTextView.Text = currencyViewModel.Name;
            }

            using (var codeTextView = row.FindViewById<Android.Widget.TextView>(Resource.Id.currency_list_item_code_text_view)) {
                codeTextView.Text = currencyViewModel.Code;
            }

            using (var conversionTextView = row.FindViewById<Android.Widget.TextView>(Resource.Id.currency_list_item_conversion_text_view)) {
                conversionTextView.Text = currencyViewModel.Conversion;
            }

            using (var flagImageView = row.FindViewById<ResourceImageView>(Resource.Id.currency_list_item_flag_image_view)) {
                flagImageView.ImageResource = currencyViewModel.FlagName;
            }

            return row;
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                _subscription.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
