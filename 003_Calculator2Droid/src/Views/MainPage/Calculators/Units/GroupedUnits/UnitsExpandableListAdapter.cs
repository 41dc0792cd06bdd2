/*
 * Presents units grouped under headings in an ExpandableListView, reading a list of groups in
 * which each group is a keyed list of unit view models. Group rows show the group's key, and child
 * rows show a unit's name and its conversion to the SI unit, both reusing convertView when one is
 * offered. Data is read straight from the list by position; GetChild and GetGroup return null, so
 * callers get no item objects from this adapter. Ids are plain positions.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Calculator2.Common;
using Calculator2.Views.MainPage.Calculators.Units.GroupedUnits;

namespace Calculator2.Droid.Views.MainPage.Calculators.Units.GroupedUnits
{
    internal sealed class UnitsExpandableListAdapter : BaseExpandableListAdapter
    {
        private readonly List<IdentifiableList<UnitViewModel>> _groupViewModels;
        private readonly LayoutInflater _layoutInflater;

        public UnitsExpandableListAdapter(LayoutInflater layoutInflater, List<IdentifiableList<UnitViewModel>> groupViewModels)
        {
            _layoutInflater = layoutInflater;
            _groupViewModels = groupViewModels;
        }

        public override int GroupCount => _groupViewModels.Count;

        public override bool HasStableIds => true;

        public override int GetChildrenCount(int groupPosition)
        {
            return _groupViewModels[groupPosition].Count;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            // Inflating with a null root gives the row no parent layout params; a recycled row is
            // reused as is, and only its texts are overwritten.
            View view = convertView ?? _layoutInflater.Inflate(Resource.Layout.unit_item, root: null);

            UnitViewModel unitViewModel = _groupViewModels[groupPosition][childPosition];

            // The using releases only the managed wrapper; the TextView itself stays in the row.
            using (TextView nameTextView = view.FindViewById<TextView>(Resource.Id.unitItemNameTextView))
            {
                nameTextView.Text = unitViewModel.Name;
            }
            using (TextView conversionTextView = view.FindViewById<TextView>(Resource.Id.unitItemConversionTextView))
            {
                conversionTextView.Text = unitViewModel.ConversionToSIUnit;
            }

            return view;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            View view = convertView ?? _layoutInflater.Inflate(Resource.Layout.unit_group, root: null);

            IdentifiableList<UnitViewModel> currentGroupViewModel = _groupViewModels[groupPosition];

            // The unit_group layout's root must itself be a TextView, because the whole row is
            // cast to one.
            TextView textView = (TextView) view;
            textView.Text = currentGroupViewModel.Key;

            return view;
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {
            return null;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            // The id is the child's index within its group, so the third unit of any group has id
            // 2.
            return childPosition;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }
    }
}
