/*
 * Names the settings read and written through IPreferenceStore. These cover angle mode, converter
 * selections, number formatting, financial rates and options, operator precedence, last-used
 * calculator and theme.
 */
namespace Calculator2.Infrastructure.Preferences
{
    public enum PreferenceKey
    {
        AngleMode,
        ConvertFromCurrency,
        ConvertToCurrency,
        ConvertFromUnit,
        ConvertToUnit,
        DigitGrouping,
        NumberFormat,
        NumberOfDecimalPlaces,
        RemoveTrailingZeros,
        /// <summary>
        /// Financial formatting has its own decimal-place and trailing-zero keys, kept apart from
        /// NumberOfDecimalPlaces and RemoveTrailingZeros.
        /// </summary>
        FinancialNumberOfDecimalPlaces,
        FinancialRemoveTrailingZeros,
        TaxRate,
        MarkupRate,
        DiscountRate,
        InterestRate,
        PaymentType,
        PaymentSchedule,
        OperatorPrecedence,
        LastUsedCalculator,
        Theme,
        InteractedWithDownloadForMobile
    }
}
