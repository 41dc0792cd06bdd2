/*
 * Builds the groups for the currency picker. It first makes one row view model per currency. It
 * then makes one group per character of the resource's group string and fills it with the rows
 * whose code or name starts with that character. IsCurrencyGroupedByCode chooses between code and
 * name. Each group is sorted through CurrencyViewModel.CompareTo.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Calculator2.Domain.Currencies;
using Calculator2.Views.Resources;

namespace Calculator2.Views.MainPage.Calculators.Currency.GroupedCurrencies
{
    internal static class CurrencyViewModelsFactory
    {
        public static List<Common.IdentifiableList<CurrencyViewModel>> Create(IEnumerable<Domain.Currencies.Currency> currencies, IResourceLoader resourceLoader)
        {
            var currencyViewModels = currencies.Select(c =>
                new CurrencyViewModel(c.CurrencyCode, resourceLoader.GetCurrencyString(c.CurrencyCode))).ToArray();

            // Each character becomes a one-letter upper-case identifier; for example "abc" yields
            // A, B and C in that order. A repeated character would produce a repeated group.
            var groupIdentifiers = resourceLoader.CurrencyGroupString.ToUpper().ToCharArray().Select(c => c.ToString());
            bool isCurrencyGroupedByCode = resourceLoader.IsCurrencyGroupedByCode;
            var grouped = new List<Common.IdentifiableList<CurrencyViewModel>>();

            foreach (string groupIdentifier in groupIdentifiers)
            {
                var currencyGroup = new Common.IdentifiableList<CurrencyViewModel>(groupIdentifier, groupIdentifier);
                var matchingCurrencies = currencyViewModels.Where(c =>
                    {
                        string name = isCurrencyGroupedByCode ? c.Code : c.Name;
                        // Compares only the first character of each side and ignores non-spacing
                        // marks, so a name starting with É matches the group E.
                        return CultureInfo.CurrentCulture.CompareInfo.Compare(name, 0, 1, groupIdentifier, 0, 1, CompareOptions.IgnoreNonSpace) == 0;
                    }
                );

                currencyGroup.AddRange(matchingCurrencies);
                currencyGroup.Sort();
                // Empty groups are kept. A currency whose first character has no group lands in
                // none of them.
                grouped.Add(currencyGroup);
            }

            return grouped;
        }
    }
}
