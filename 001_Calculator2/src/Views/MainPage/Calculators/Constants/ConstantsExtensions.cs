/*
 * Turns a flat sequence of constants into titled groups for display. There is one group per
 * distinct group identifier, with localized full and abbreviated titles. Each group's constants
 * are sorted by their localized names, and the list of groups is sorted at the end.
 */
using System.Collections.Generic;
using System.Linq;
using Calculator2.Common;
using Calculator2.Domain.Constants;
using Calculator2.Views.Resources;

namespace Calculator2.Views.MainPage.Calculators.Constants
{
    internal static class ConstantsExtensions
    {
        public static List<IdentifiableList<ConstantViewModel>> ToConstantGroupViewModels(
            this IEnumerable<Constant> constants, IResourceLoader resourceLoader)
        {
            // The list is materialized once because it is scanned again for every group.
            var constantList = constants.ToList();

            var constantGroupIdentifiers = constantList.Select(c => c.ConstantGroupIdentifier).Distinct();

            var constantGroupViewModels = new List<IdentifiableList<ConstantViewModel>>();

            // Each group filters the whole list, so the work grows with groups times constants.
            foreach(var groupIdentifier in constantGroupIdentifiers)
            {
                var title = resourceLoader.GetConstantGroupString(groupIdentifier);
                var abbreviatedTitle = resourceLoader.GetAbbreviatedConstantGroupString(groupIdentifier);

                var constantGroupViewModel = new IdentifiableList<ConstantViewModel>(title, abbreviatedTitle);

                var constantViewModels = constantList
                    .Where(c => c.ConstantGroupIdentifier == groupIdentifier)
                    .Select(c => new ConstantViewModel(c, resourceLoader.GetConstantString(c.Id)));

                constantGroupViewModel.AddRange(constantViewModels);
                // This uses ConstantViewModel.CompareTo, which orders constants by localized name.
                constantGroupViewModel.Sort();

                constantGroupViewModels.Add(constantGroupViewModel);
            }

            // Groups are ordered by IdentifiableList's own comparison.
            constantGroupViewModels.Sort();

            return constantGroupViewModels;
        }
    }
}
