/*
 * Shows grouped constants in an Android expandable list. Each group becomes a header row showing
 * the group's Key, and each constant in it becomes a child row showing its name, symbol and value
 * with units. A row view passed back by Android is refilled; otherwise a new one is inflated. Ids
 * are the positions themselves, and GetChild and GetGroup return null, so callers look items up in
 * the group list by position rather than through objects from this adapter.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Calculator2.Common;
using Calculator2.Views.MainPage.Calculators.Constants;

namespace Calculator2.Droid.Views.MainPage.Calculators.Constants {
    internal sealed class ConstantsExpandableListAdapter : Android.Widget.BaseExpandableListAdapter {
        private readonly List<IdentifiableList<ConstantViewModel>> _groupViewModels;
        private readonly LayoutInflater _layoutInflater;

        public ConstantsExpandableListAdapter(LayoutInflater layoutInflater,
                                              List<IdentifiableList<ConstantViewModel>> groupViewModels) {
            _layoutInflater = layoutInflater;
            _groupViewModels = groupViewModels;
        }

        public override int GroupCount => _groupViewModels.Count;

        /// <summary>
        /// Ids are plain positions, so an id matches the same item only while the group list and
        /// its groups keep their order.
        /// </summary>
        public override bool HasStableIds => true;

        public override int GetChildrenCount(int groupPosition) {
            return _groupViewModels[groupPosition].Count;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent) {
            // A non-null convertView is an earlier row of this kind handed back for reuse. Only
            // its text is overwritten, so every field must be set on each call. Inflating with a
            // null root means no parent layout parameters are applied to a new row.
            var rowView = convertView ?? _layoutInflater.Inflate(Resource.Layout.constant_list_item, null);

            var constantViewModel = _groupViewModels[groupPosition][childPosition];

            // The using block releases only the managed wrapper that FindViewById returns. The
            // native TextView stays in the row and keeps its new text.
            using (var nameTextView = rowView.FindViewById<Android.Widget.TextView>(Resource.Id.constant_list_item_name_text_view)) {
                nameTextView.Text = constantViewModel.Name;
            }

            using (var symbolTextView = rowView.FindViewById<Android.Widget.TextView>(Resource.Id.constant_list_item_symbol_text_view)) {
                symbolTextView.Text = constantViewModel.Symbol;
            }

            using (var valueUnitsTextView = rowView.FindViewById<Android.Widget.TextView>(Resource.Id.constant_list_item_value_units_text_view)) {
                valueUnitsTextView.Text = constantViewModel.ValueUnits;
            }

            return rowView;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent) {
            var rowView = convertView ?? _layoutInflater.Inflate(Resource.Layout.constant_list_group, null);

            // The group layout's root must itself be a TextView, or this cast throws.
            var textView = (Android.Widget.TextView) rowView;
            var groupViewModel = _groupViewModels[groupPosition];
            textView.Text = groupViewModel.Key;
            return rowView;
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition) {
            return null;
        }

        public override Java.Lang.Object GetGroup(int groupPosition) {
            return null;
        }

        /// <summary>
        /// A child id is its child position alone, so the first child of every group has id 0.
        /// </summary>
        public override long GetChildId(int groupPosition, int childPosition) {
            return childPosition;
        }

        public override long GetGroupId(int groupPosition) {
            return groupPosition;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition) {
            return true;
        }
    }
}
