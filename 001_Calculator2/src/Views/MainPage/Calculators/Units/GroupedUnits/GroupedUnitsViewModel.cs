/*
 * Groups units for a picker. Each distinct unit group becomes a named list of unit view models
 * sorted by unit name, and choosing a unit reports its identifier through OnUnitSelect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Calculator2.Common;
using Calculator2.Domain.Units;
using Calculator2.Views.Resources;

namespace Calculator2.Views.MainPage.Calculators.Units.GroupedUnits
{
    public class GroupedUnitsViewModel
    {
        public GroupedUnitsViewModel()
        {
            // The command hands on only the unit's identifier. OnUnitSelect must be set before the
            // command runs.
            UnitCommand = new RelayCommand<UnitViewModel>(vm => OnUnitSelect(vm.UnitIdentifier));
        }
        internal Action<UnitIdentifier> OnUnitSelect { get; set; }

        public ICommand UnitCommand { get; }
        public List<IdentifiableList<UnitViewModel>> UnitGroupViewModels { get; internal set; }
    }

    internal static class UnitsExtensions
    {
        public static List<IdentifiableList<UnitViewModel>> ToGroupedUnitViewModels(
            this IEnumerable<Unit> units, IResourceLoader resourceLoader)
        {
            // Materialised once, because it is enumerated again for each group below.
            var unitList = units.ToList();
            // Distinct gives each group only one list, however many units share the group.
            var groupIdentifiers = unitList.Select(c => c.UnitGroupIdentifier).Distinct();

            var groupedUnitViewModel = new List<IdentifiableList<UnitViewModel>>();
            foreach (var groupIdentifier in groupIdentifiers)
            {
                var groupName = resourceLoader.GetUnitGroupString(groupIdentifier);
                var abbreviatedGroupName = resourceLoader.GetAbbreviatedUnitGroupString(groupIdentifier);
                var data = new IdentifiableList<UnitViewModel>(groupName, abbreviatedGroupName);
                // Rescans the whole unit list for every group, so the work grows with the number
                // of groups times the number of units.
                var items = unitList.Where(c => c.UnitGroupIdentifier == groupIdentifier)
                    .Select(c => new UnitViewModel(c, resourceLoader.GetUnitString(c.Id)));
                data.AddRange(items);
                // Sorts the units by UnitViewModel.CompareTo, which compares names.
                data.Sort();

                groupedUnitViewModel.Add(data);
            }
            // Orders the groups by IdentifiableList's own comparison. An empty input returns an
            // empty list.
            groupedUnitViewModel.Sort();

            return groupedUnitViewModel;
        }
    }
}
