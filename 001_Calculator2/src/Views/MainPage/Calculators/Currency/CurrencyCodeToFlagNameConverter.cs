/*
 * Maps a currency code to a flag image name. Five codes have fixed names. Every other code becomes
 * "flag_" followed by the first two letters of its enum name in lower case.
 */
using Calculator2.Domain.Currencies;

namespace Calculator2.Views.MainPage.Calculators.Currency
{
    public static class CurrencyCodeToFlagNameConverter
    {
        private const string BitcoinImageName = "flag_bitcoin";
        private const string GoldImageName = "flag_gold";
        private const string SilverImageName = "flag_silver";
        private const string PalladiumImageName = "flag_palladium";
        private const string PlatinumImageName = "flag_platinum";

        public static string FlagNameFor(CurrencyCode currencyCode)
        {
            switch (currencyCode)
            {
                case CurrencyCode.BTC:
                    return BitcoinImageName;
                case CurrencyCode.XAG:
                    return SilverImageName;
                case CurrencyCode.XAU:
                    return GoldImageName;
                case CurrencyCode.XPD:
                    return PalladiumImageName;
                case CurrencyCode.XPT:
                    return PlatinumImageName;
                default:
                    // For example, a code named EUR gives flag_eu.
                    return "flag_" + currencyCode.ToString().Substring(0, 2).ToLowerInvariant();
            }
        }
    }
}
