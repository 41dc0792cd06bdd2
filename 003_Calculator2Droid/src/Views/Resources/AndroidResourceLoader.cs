/*
 * Maps domain identifiers to display strings by using each enum value's name as an Android string
 * resource name and looking it up in the app package at runtime. Most getters go through
 * GetLocalisedString, so a missing resource only shows up when that string is requested; the
 * change history entry comes from a constant and shortcuts return their raw enum names.
 */
using Android.App;
using Android.Content;
using Calculator2.Domain.Constants;
using Calculator2.Domain.Currencies;
using Calculator2.Domain.Memory;
using Calculator2.Domain.Products;
using Calculator2.Domain.Resources;
using Calculator2.Domain.Units;
using Calculator2.Views.MainPage.Calculators.Shortcuts;
using Calculator2.Views.Resources;

namespace Calculator2.Droid.Views.Resources
{
    internal sealed class AndroidResourceLoader : IResourceLoader
    {
        private const string ChangeHistoryUrl = "https://changes.example/history";

        public string CurrencyGroupString => GetLocalisedString("AlphabetKeys");

        /// <summary>
        /// Only the exact resource text "true" counts; "True" or any other value gives false.
        /// </summary>
        public bool IsCurrencyGroupedByCode => GetLocalisedString("IsCurrencyGroupedByCode") == "true";

        public string GetString(ResourceKey resourceKey)
        {
            switch (resourceKey)
            {
                case ResourceKey.ChangeHistoryUrl:
                    return ChangeHistoryUrl;

                default:
                    // Any other key uses its enum member name as the resource name.
                    return GetLocalisedString(resourceKey.ToString());
            }
        }

        public string GetConstantString(ConstantIdentifier constantIdentifier)
        {
            return GetLocalisedString(constantIdentifier.ToString());
        }

        public string GetConstantGroupString(ConstantGroupIdentifier constantGroupIdentifier)
        {
            return GetLocalisedString(constantGroupIdentifier.ToString());
        }

        public string GetAbbreviatedConstantGroupString(ConstantGroupIdentifier groupIdentifier)
        {
            // We dont support abbreviaitons
            return string.Empty;
        }

        public string GetUnitString(UnitIdentifier unitIdentifier)
        {
            return GetLocalisedString(unitIdentifier.ToString());
        }

        public string GetUnitGroupString(UnitGroupIdentifier unitGroupIdentifier)
        {
            return GetLocalisedString(unitGroupIdentifier.ToString());
        }

        public string GetAbbreviatedUnitGroupString(UnitGroupIdentifier groupIdentifier)
        {
            // We dont support abbreviaitons
            return string.Empty;
        }

        public string GetCurrencyString(CurrencyCode currencyCode)
        {
            return GetLocalisedString(currencyCode.ToString());
        }

        public string GetShortcutString(ShortcutIdentifier shortcutIdentifier)
        {
            return shortcutIdentifier.ToString();
        }

        public string GetProductTitle(ProductId productId)
        {
            // The resource name is the product id's text plus a suffix, so each product needs both
            // a ...Title and a ...Description string resource.
            return GetLocalisedString($"{productId}Title");
        }

        public string GetProductDescription(ProductId productId)
        {
            return GetLocalisedString($"{productId}Description");
        }

        public string GetMemoryFunctionString(MemoryFunctionId memoryFunctionId)
        {
            return GetLocalisedString(memoryFunctionId.ToString());
        }

        /// <summary>
        /// Uses the application context, not an activity, so it can be called statically from other
        /// views such as the message dialog.
        /// </summary>
        public static string GetLocalisedString(string stringResourceKey)
        {
            Context context = Application.Context;

            Android.Content.Res.Resources resources = context.Resources;

            // GetIdentifier returns 0 when no string of that name exists in the package, and
            // GetString then throws Resources.NotFoundException.
            return resources.GetString(resources.GetIdentifier(stringResourceKey, "string", context.PackageName));
        }
    }
}
