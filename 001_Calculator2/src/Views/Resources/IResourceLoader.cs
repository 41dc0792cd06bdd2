/*
 * Maps domain identifiers to display strings, with one lookup method for each identifier type. The
 * identifier types are resource keys, constants, units, currencies, shortcuts, products and memory
 * functions. Constant groups and unit groups each have both a full name lookup and an abbreviated
 * name lookup. Two properties describe how currencies are grouped: a group label string and a
 * flag.
 */
using Calculator2.Domain.Constants;
using Calculator2.Domain.Currencies;
using Calculator2.Domain.Memory;
using Calculator2.Domain.Products;
using Calculator2.Domain.Resources;
using Calculator2.Domain.Units;
using Calculator2.Views.MainPage.Calculators.Shortcuts;

namespace Calculator2.Views.Resources
{
    public interface IResourceLoader
    {
        string CurrencyGroupString { get; }

        /// <summary>
        /// Tells whether currencies are grouped by code; read it alongside CurrencyGroupString.
        /// </summary>
        bool IsCurrencyGroupedByCode { get; }

        string GetString(ResourceKey resourceKey);

        string GetConstantString(ConstantIdentifier constantIdentifier);

        string GetConstantGroupString(
            ConstantGroupIdentifier constantGroupIdentifier);

        string GetAbbreviatedConstantGroupString(
            ConstantGroupIdentifier groupIdentifier);

        string GetUnitString(UnitIdentifier unitIdentifier);

        string GetUnitGroupString(UnitGroupIdentifier unitGroupIdentifier);

        string GetAbbreviatedUnitGroupString(
            UnitGroupIdentifier groupIdentifier);

        string GetCurrencyString(CurrencyCode currencyCode);

        string GetShortcutString(ShortcutIdentifier shortcutIdentifier);

        /// <summary>
        /// Products have separate title and description lookups, both keyed by the same ProductId.
        /// </summary>
        string GetProductTitle(ProductId productId);

        string GetProductDescription(ProductId productId);

        string GetMemoryFunctionString(MemoryFunctionId memoryFunctionId);
    }
}
