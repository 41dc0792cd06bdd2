/*
 * Persists preferences by watching the application state stream. For each setting, one pipeline
 * projects the state to that field with SelectDistinct and writes each emitted value to the
 * preference store under a matching key. The twenty-one subscriptions are gathered in one
 * CompositeDisposable, so disposing the returned object stops all of them together. Each pipeline
 * subscribes to the state stream on its own, so whether they share one upstream subscription
 * depends on the observable passed in.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Calculator2.Common;
using Calculator2.Infrastructure.Preferences;

namespace Calculator2.Domain.Preferences
{
    internal static class Subscriptions
    {
        /// <summary>
        /// Returns a function rather than subscribing at once, so nothing is saved until the caller
        /// applies it to a state stream.
        /// </summary>
        public static Func<IObservable<State>, IDisposable> SavePreferences(IPreferenceStore preferenceStore)
        {
            return (stateObservable) =>
            {
                // To add a setting, append a pipeline here whose store method matches the field's
                // type: SaveEnum for enums, and SaveBool, SaveInt or SaveDecimal otherwise.
                return new CompositeDisposable
                {
                    stateObservable
                    .SelectDistinct(state => state.Preferences.AngleMode)
                    .Subscribe(angleMode =>
                    {
                        preferenceStore.SaveEnum(PreferenceKey.AngleMode, angleMode);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.CurrencyConverterModel.ConvertFromCode)
                    .Subscribe(currencyCode =>
                    {
                        // The currency converter's source and target codes are saved under
                        // separate keys, so changing one leaves the other's stored value alone.
                        preferenceStore.SaveEnum(PreferenceKey.ConvertFromCurrency, currencyCode);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.CurrencyConverterModel.ConvertToCode)
                    .Subscribe(currencyCode =>
                    {
                        preferenceStore.SaveEnum(PreferenceKey.ConvertToCurrency, currencyCode);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.UnitConverterModel.ConvertFromUnitId)
                    .Subscribe(unitIdentifier =>
                    {
                        // The unit converter's two endpoints follow the same pattern as the
                        // currency pair, each with its own key.
                        preferenceStore.SaveEnum(PreferenceKey.ConvertFromUnit, unitIdentifier);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.UnitConverterModel.ConvertToUnitId)
                    .Subscribe(unitIdentifier =>
                    {
                        preferenceStore.SaveEnum(PreferenceKey.ConvertToUnit, unitIdentifier);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.Preferences.DigitGrouping)
                    .Subscribe(grouping =>
                    {
                        // Digit grouping is a bool, so it goes through SaveBool rather than
                        // SaveEnum.
                        preferenceStore.SaveBool(PreferenceKey.DigitGrouping, grouping);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.Preferences.NumberFormat)
                    .Subscribe(numberFormat =>
                    {
                        preferenceStore.SaveEnum(PreferenceKey.NumberFormat, numberFormat);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.Preferences.NumberOfDecimalPlaces)
                    .Subscribe(number =>
                    {
                        // The general display keeps its own decimal places and trailing-zero flag,
                        // separate from the financial pair below.
                        preferenceStore.SaveInt(PreferenceKey.NumberOfDecimalPlaces, number);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.Preferences.RemoveTrailingZeros)
                    .Subscribe(remove =>
                    {
                        preferenceStore.SaveBool(PreferenceKey.RemoveTrailingZeros, remove);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.Preferences.FinancialNumberOfDecimalPlaces)
                    .Subscribe(number =>
                    {
                        // The financial display settings are saved under their own keys, so they
                        // can differ from the general ones above.
                        preferenceStore.SaveInt(PreferenceKey.FinancialNumberOfDecimalPlaces, number);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.Preferences.FinancialRemoveTrailingZeros)
                    .Subscribe(remove =>
                    {
                        preferenceStore.SaveBool(PreferenceKey.FinancialRemoveTrailingZeros, remove);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.Preferences.TaxRate)
                    .Subscribe(rate =>
                    {
                        // The tax, markup, discount and interest rates are decimals and are all
                        // saved with SaveDecimal under one key each.
                        preferenceStore.SaveDecimal(PreferenceKey.TaxRate, rate);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.Preferences.MarkupRate)
                    .Subscribe(rate =>
                    {
                        preferenceStore.SaveDecimal(PreferenceKey.MarkupRate, rate);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.Preferences.DiscountRate)
                    .Subscribe(rate =>
                    {
                        preferenceStore.SaveDecimal(PreferenceKey.DiscountRate, rate);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.Preferences.InterestRate)
                    .Subscribe(rate =>
                    {
                        preferenceStore.SaveDecimal(PreferenceKey.InterestRate, rate);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.Preferences.PaymentType)
                    .Subscribe(paymentType =>
                    {
                        // Payment type and payment schedule are separate enum settings, each
                        // stored with SaveEnum.
                        preferenceStore.SaveEnum(PreferenceKey.PaymentType, paymentType);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.Preferences.PaymentSchedule)
                    .Subscribe(paymentSchedule =>
                    {
                        preferenceStore.SaveEnum(PreferenceKey.PaymentSchedule, paymentSchedule);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.Preferences.OperatorPrecedence)
                    .Subscribe(precedence =>
                    {
                        // Operator precedence is an on or off flag, so it is saved with SaveBool.
                        preferenceStore.SaveBool(PreferenceKey.OperatorPrecedence, precedence);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.CurrentCalculator())
                    .Subscribe(calculator =>
                    {
                        // Unlike the other settings, this value comes from calling
                        // state.CurrentCalculator() rather than from reading a field, so the saved
                        // calculator follows whatever that method reports for each state.
                        preferenceStore.SaveEnum(PreferenceKey.LastUsedCalculator, calculator);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.Preferences.Theme)
                    .Subscribe(theme =>
                    {
                        // The theme is an enum and is stored with SaveEnum, like the other enum
                        // settings.
                        preferenceStore.SaveEnum(PreferenceKey.Theme, theme);
                    }),
                    stateObservable
                    .SelectDistinct(state => state.Preferences.InteractedWithDownloadForMobile)
                    .Subscribe(interacted =>
                    {
                        // This flag is a bool and is saved with SaveBool under its own key.
                        preferenceStore.SaveBool(PreferenceKey.InteractedWithDownloadForMobile, interacted);
                    })
                };
            };
        }
    }
}
