/*
 * Keys for resource strings and other resource values. They cover calculator and converter short
 * names, error messages and titles, navigation menu entries, progress indicator text, purchase
 * button labels, rate labels, support details and page titles.
 */
namespace Calculator2.Domain.Resources
{
    public enum ResourceKey
    {
        CalculatorShortNameBasic,
        CalculatorShortNameFinancial,
        CalculatorShortNameProgrammer,
        CalculatorShortNameScientific,
        ChangeHistoryUrl,
        ConverterShortNameCurrency,
        ConverterShortNameUnits,
        DescriptionExample,
        /// <summary>
        /// Three of the error kinds in CalculationActionStatus have a message key of the same name
        /// here; UnspecifiedError has no matching key.
        /// </summary>
        ErrorMessageDivideByZero,
        ErrorMessageInvalidArgument,
        ErrorMessageResultOutOfScope,
        ErrorMessageTitleCalculationError,
        ErrorMessageTitlePurchaseFailed,
        ErrorMessageTitleRestoreFailed,
        ErrorMessageTitleUpdateFailed,
        ErrorMessageUpdateFailed,
        MessageViewGetMoreFeatures,
        NavigationMenuDownloadForMobile,
        NavigationMenuProducts,
        NavigationMenuRateAndReview,
        NavigationMenuUserGuide,
        ProgressIndicatorUpdatingRates,
        ProgressIndicatorRatesUpToDate,
        /// <summary>
        /// The last-updated keys come in four units of age: seconds, minutes, hours and days.
        /// </summary>
        ProgressIndicatorLastUpdatedSecondsAgo,
        ProgressIndicatorLastUpdatedMinutesAgo,
        ProgressIndicatorLastUpdatedHoursAgo,
        ProgressIndicatorLastUpdatedDaysAgo,
        PurchaseButtonBuy,
        PurchaseButtonInstalled,
        RateAndReviewUri,
        RateDiscount,
        RateMarkup,
        RateTax,
        SupportEmailAddress,
        SupportEmailSubject,
        TitleAbout,
        TitleDownloadForMobile,
        TitleHistory,
        TitleProducts,
        TitleSettings,
    }
}
