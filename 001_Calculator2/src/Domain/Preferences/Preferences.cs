/*
 * Holds the calculator's user settings as an immutable value and updates them Redux-style. Each
 * Update*Action carries one new setting. Reducers.Reduce matches the action's runtime type and
 * calls the matching With* method, which returns a fresh Preferences with only that setting
 * replaced, so the old instance is never changed in place. The class also turns its settings into
 * number-format options and calculator dependencies for the basic, financial, programmer,
 * scientific, currency and units modes, and formats the tax, markup and discount rates for
 * display. One static value, OriginalTheme, is shared by all instances and keeps the first theme
 * ever passed to the constructor.
 */
using System;
using Calculator2.Core;
using Calculator2.Core.Decimal;
using Calculator2.Core.Double;
using Calculator2.Core.Financial;
using Calculator2.Core.Long;
using Calculator2.Core.Scientific;
using Flux;

namespace Calculator2.Domain.Preferences
{
    /// <summary>
    /// Every action here sets its payload once in the constructor and exposes it read-only, so a
    /// dispatched action cannot change after Reduce has read it.
    /// </summary>
    internal class UpdateAngleModeAction : IReduxAction
    {
        public UpdateAngleModeAction(AngleMode angleMode)
        {
            AngleMode = angleMode;
        }

        public AngleMode AngleMode { get; }
    }

    internal class UpdateOperatorPrecedenceAction : IReduxAction
    {
        public UpdateOperatorPrecedenceAction(bool operatorPrecedence)
        {
            OperatorPrecedence = operatorPrecedence;
        }

        public bool OperatorPrecedence { get; }
    }

    internal class UpdateDigitGroupingAction : IReduxAction
    {
        public UpdateDigitGroupingAction(bool digitGrouping)
        {
            DigitGrouping = digitGrouping;
        }

        public bool DigitGrouping { get; }
    }

    internal class UpdateNumberFormatAction : IReduxAction
    {
        public UpdateNumberFormatAction(NumberFormat numberFormat)
        {
            NumberFormat = numberFormat;
        }

        public NumberFormat NumberFormat { get; }
    }

    /// <summary>
    /// No range check happens here or in WithNumberOfDecimalPlaces, so any int, including zero or a
    /// negative count, goes into the model as given.
    /// </summary>
    internal class UpdateNumberOfDecimalPlacesAction : IReduxAction
    {
        public UpdateNumberOfDecimalPlacesAction(int numberOfDecimalPlaces)
        {
            NumberOfDecimalPlaces = numberOfDecimalPlaces;
        }

        public int NumberOfDecimalPlaces { get; }
    }

    internal class UpdateRemoveTrailingZerosAction : IReduxAction
    {
        public UpdateRemoveTrailingZerosAction(bool removeTrailingZeros)
        {
            RemoveTrailingZeros = removeTrailingZeros;
        }

        public bool RemoveTrailingZeros { get; }
    }

    internal class UpdateFinancialNumberOfDecimalPlacesAction : IReduxAction
    {
        public UpdateFinancialNumberOfDecimalPlacesAction(int financialNumberOfDecimalPlaces)
        {
            FinancialNumberOfDecimalPlaces = financialNumberOfDecimalPlaces;
        }

        public int FinancialNumberOfDecimalPlaces { get; }
    }

    internal class UpdateFinancialRemoveTrailingZerosAction : IReduxAction
    {
        public UpdateFinancialRemoveTrailingZerosAction(bool financialRemoveTrailingZeros)
        {
            FinancialRemoveTrailingZeros = financialRemoveTrailingZeros;
        }

        public bool FinancialRemoveTrailingZeros { get; }
    }

    /// <summary>
    /// The rate is stored exactly as given, with no bounds check on the way to TaxRate, so negative
    /// or very large decimals also reach the model.
    /// </summary>
    internal class UpdateTaxRateAction : IReduxAction
    {
        public UpdateTaxRateAction(decimal rate)
        {
            Rate = rate;
        }

        public decimal Rate { get; }
    }

    internal class UpdateMarkupRateAction : IReduxAction
    {
        public UpdateMarkupRateAction(decimal rate)
        {
            Rate = rate;
        }

        public decimal Rate { get; }
    }

    internal class UpdateDiscountRateAction : IReduxAction
    {
        public UpdateDiscountRateAction(decimal rate)
        {
            Rate = rate;
        }

        public decimal Rate { get; }
    }

    /// <summary>
    /// Its Rate goes straight into InterestRate with no conversion; compare
    /// UpdateAnnualEquivalentRateAction, whose value is converted first.
    /// </summary>
    internal class UpdateNominalRateAction : IReduxAction
    {
        public UpdateNominalRateAction(decimal rate)
        {
            Rate = rate;
        }

        public decimal Rate { get; }
    }

    /// <summary>
    /// Its Rate is an annual equivalent rate. The reducer converts it to a nominal rate using the
    /// payment schedule held by the model at that moment, and only the nominal result is kept.
    /// </summary>
    internal class UpdateAnnualEquivalentRateAction : IReduxAction
    {
        public UpdateAnnualEquivalentRateAction(decimal rate)
        {
            Rate = rate;
        }

        public decimal Rate { get; }
    }

    internal class UpdatePaymentTypeAction : IReduxAction
    {
        public UpdatePaymentTypeAction(PaymentType paymentType)
        {
            PaymentType = paymentType;
        }

        public PaymentType PaymentType { get; }
    }

    internal class UpdatePaymentScheduleAction : IReduxAction
    {
        public UpdatePaymentScheduleAction(PaymentSchedule paymentSchedule)
        {
            PaymentSchedule = paymentSchedule;
        }

        public PaymentSchedule PaymentSchedule { get; }
    }

    internal class UpdateThemeAction : IReduxAction
    {
        public UpdateThemeAction(Theme theme)
        {
            Theme = theme;
        }

        public Theme Theme { get; }
    }

    /// <summary>
    /// Carries no payload: the action's type alone tells the reducer to set
    /// InteractedWithDownloadForMobile to true.
    /// </summary>
    internal class UpdateInteractedWithDownloadForMobileAction : IReduxAction
    {
   }

    /// <summary>
    /// All sixteen instance properties are get-only, so any change goes through a With* method that
    /// copies every field into a new instance.
    /// </summary>
    internal class Preferences
    {
        /// <summary>
        /// Arguments are positional, and several share a type (five bools, four decimals, two
        /// ints), so swapping two of the same type still compiles. Every With* method passes them
        /// in this exact order, and a new setting has to be added here and to each of those calls.
        /// </summary>
        public Preferences(
               AngleMode angleMode,
               bool digitGrouping,
               NumberFormat numberFormat,
               int numberOfDecimalPlaces,
               bool removeTrailingZeros,
               int financialNumberOfDecimalPlaces,
               bool financialRemoveTrailingZeros,
               decimal taxRate,
               decimal markupRate,
               decimal discountRate,
               decimal interestRate,
               PaymentType paymentType,
               PaymentSchedule paymentSchedule,
               bool operatorPrecedence,
               Theme theme,
               bool interactedWithDownloadForMobile)
        {
            AngleMode = angleMode;
            DigitGrouping = digitGrouping;
            NumberFormat = numberFormat;
            NumberOfDecimalPlaces = numberOfDecimalPlaces;
            RemoveTrailingZeros = removeTrailingZeros;
            FinancialNumberOfDecimalPlaces = financialNumberOfDecimalPlaces;
            FinancialRemoveTrailingZeros = financialRemoveTrailingZeros;
            TaxRate = taxRate;
            MarkupRate = markupRate;
            DiscountRate = discountRate;
            InterestRate = interestRate;
            PaymentType = paymentType;
            PaymentSchedule = paymentSchedule;
            OperatorPrecedence = operatorPrecedence;
            this.Theme = theme;

            // OriginalTheme is static, so it is filled by the first Preferences built in the
            // process and then left alone. Later constructions, including every copy made by a
            // With* method, change Theme but not OriginalTheme. Example: first built with theme A,
            // then WithTheme(B) gives Theme B while OriginalTheme stays A.
            if (OriginalTheme == null)
            {
                OriginalTheme = theme;
            }

            InteractedWithDownloadForMobile = interactedWithDownloadForMobile;
        }

        public AngleMode AngleMode { get; }

        public bool DigitGrouping { get; }

        public NumberFormat NumberFormat { get; }

        public int NumberOfDecimalPlaces { get; }

        public bool RemoveTrailingZeros { get; }

        public int FinancialNumberOfDecimalPlaces { get; }

        public bool FinancialRemoveTrailingZeros { get; }

        public decimal TaxRate { get; }

        public decimal MarkupRate { get; }

        public decimal DiscountRate { get; }

        /// <summary>
        /// Always holds a nominal rate: WithNominalRate stores its argument here as is, and
        /// WithAnnualEquivalentRate stores the value after converting it.
        /// </summary>
        public decimal InterestRate { get; }

        public PaymentType PaymentType { get; }

        public PaymentSchedule PaymentSchedule { get; }

        public bool OperatorPrecedence { get; }

        public Theme Theme { get;}
                     
        /// <summary>
        /// Nullable so the constructor can tell whether it has been set yet. The private setter
        /// means only this class assigns it, and no shown member resets it.
        /// </summary>
        public static Theme? OriginalTheme { get; private set; }

        public bool InteractedWithDownloadForMobile { get; }

        /// <summary>
        /// Like every With* method, this copies all other fields unchanged and substitutes only the
        /// argument. The result is a new object and this one stays as it was, so a caller must use
        /// the returned value.
        /// </summary>
        public Preferences WithAngleMode(AngleMode angleMode)
        {
            return new Preferences(
                angleMode,
                DigitGrouping,
                NumberFormat,
                NumberOfDecimalPlaces,
                RemoveTrailingZeros,
                FinancialNumberOfDecimalPlaces,
                FinancialRemoveTrailingZeros,
                TaxRate,
                MarkupRate,
                DiscountRate,
                InterestRate,
                PaymentType,
                PaymentSchedule,
                OperatorPrecedence,
                Theme,
                InteractedWithDownloadForMobile);
        }

        public Preferences WithDigitGrouping(bool digitGrouping)
        {
            return new Preferences(
                 AngleMode,
                 digitGrouping,
                 NumberFormat,
                 NumberOfDecimalPlaces,
                 RemoveTrailingZeros,
                 FinancialNumberOfDecimalPlaces,
                 FinancialRemoveTrailingZeros,
                 TaxRate,
                 MarkupRate,
                 DiscountRate,
                 InterestRate,
                 PaymentType,
                 PaymentSchedule,
                 OperatorPrecedence,
                 Theme,
                 InteractedWithDownloadForMobile);
        }

        public Preferences WithNumberFormat(NumberFormat numberFormat)
        {
            return new Preferences(
                  AngleMode,
                  DigitGrouping,
                  numberFormat,
                  NumberOfDecimalPlaces,
                  RemoveTrailingZeros,
                  FinancialNumberOfDecimalPlaces,
                  FinancialRemoveTrailingZeros,
                  TaxRate,
                  MarkupRate,
                  DiscountRate,
                  InterestRate,
                  PaymentType,
                  PaymentSchedule,
                  OperatorPrecedence,
                  Theme,
                  InteractedWithDownloadForMobile);
        }

        public Preferences WithNumberOfDecimalPlaces(int numberOfDecimalPlaces)
        {
            return new Preferences(
                  AngleMode,
                  DigitGrouping,
                  NumberFormat,
                  numberOfDecimalPlaces,
                  RemoveTrailingZeros,
                  FinancialNumberOfDecimalPlaces,
                  FinancialRemoveTrailingZeros,
                  TaxRate,
                  MarkupRate,
                  DiscountRate,
                  InterestRate,
                  PaymentType,
                  PaymentSchedule,
                  OperatorPrecedence,
                  Theme,
                  InteractedWithDownloadForMobile);
        }

        public Preferences WithRemoveTrailingZeros(bool removeTrailingZeros)
        {
            return new Preferences(
                AngleMode,
                DigitGrouping,
                NumberFormat,
                NumberOfDecimalPlaces,
                removeTrailingZeros,
                FinancialNumberOfDecimalPlaces,
                FinancialRemoveTrailingZeros,
                TaxRate,
                MarkupRate,
                DiscountRate,
                InterestRate,
                PaymentType,
                PaymentSchedule,
                OperatorPrecedence,
                Theme,
                InteractedWithDownloadForMobile
            );
        }

        public Preferences WithFinancialNumberOfDecimalPlaces(int financialNumberOfDecimalPlaces)
        {
            return new Preferences(
                   AngleMode,
                   DigitGrouping,
                   NumberFormat,
                   NumberOfDecimalPlaces,
                   RemoveTrailingZeros,
                   financialNumberOfDecimalPlaces,
                   FinancialRemoveTrailingZeros,
                   TaxRate,
                   MarkupRate,
                   DiscountRate,
                   InterestRate,
                   PaymentType,
                   PaymentSchedule,
                   OperatorPrecedence,
                   Theme,
                   InteractedWithDownloadForMobile);
        }

        public Preferences WithFinancialRemoveTrailingZeros(bool financialRemoveTrailingZeros)
        {
            return new Preferences(
                   AngleMode,
                   DigitGrouping,
                   NumberFormat,
                   NumberOfDecimalPlaces,
                   RemoveTrailingZeros,
                   FinancialNumberOfDecimalPlaces,
                   financialRemoveTrailingZeros,
                   TaxRate,
                   MarkupRate,
                   DiscountRate,
                   InterestRate,
                   PaymentType,
                   PaymentSchedule,
                   OperatorPrecedence,
                   Theme,
                   InteractedWithDownloadForMobile);
        }

        public Preferences WithTaxRate(decimal taxRate)
        {
            return new Preferences(
                AngleMode,
                DigitGrouping,
                NumberFormat,
                NumberOfDecimalPlaces,
                RemoveTrailingZeros,
                FinancialNumberOfDecimalPlaces,
                FinancialRemoveTrailingZeros,
                taxRate,
                MarkupRate,
                DiscountRate,
                InterestRate,
                PaymentType,
                PaymentSchedule,
                OperatorPrecedence,
                Theme,
                InteractedWithDownloadForMobile);
        }

        public Preferences WithMarkupRate(decimal markupRate)
        {
            return new Preferences(
                AngleMode,
                DigitGrouping,
                NumberFormat,
                NumberOfDecimalPlaces,
                RemoveTrailingZeros,
                FinancialNumberOfDecimalPlaces,
                FinancialRemoveTrailingZeros,
                TaxRate,
                markupRate,
                DiscountRate,
                InterestRate,
                PaymentType,
                PaymentSchedule,
                OperatorPrecedence,
                Theme,
                InteractedWithDownloadForMobile);
        }

        public Preferences WithDiscountRate(decimal discountRate)
        {
            return new Preferences(
                AngleMode,
                DigitGrouping,
                NumberFormat,
                NumberOfDecimalPlaces,
                RemoveTrailingZeros,
                FinancialNumberOfDecimalPlaces,
                FinancialRemoveTrailingZeros,
                TaxRate,
                MarkupRate,
                discountRate,
                InterestRate,
                PaymentType,
                PaymentSchedule,
                OperatorPrecedence,
                Theme,
                InteractedWithDownloadForMobile);
        }

        /// <summary>
        /// The parameter name differs from the property, but the value is written unconverted into
        /// InterestRate.
        /// </summary>
        public Preferences WithNominalRate(decimal nominalRate)
        {
            return new Preferences(
                AngleMode,
                DigitGrouping,
                NumberFormat,
                NumberOfDecimalPlaces,
                RemoveTrailingZeros,
                FinancialNumberOfDecimalPlaces,
                FinancialRemoveTrailingZeros,
                TaxRate,
                MarkupRate,
                DiscountRate,
                nominalRate,
                PaymentType,
                PaymentSchedule,
                OperatorPrecedence,
                Theme,
                InteractedWithDownloadForMobile);
        }

        /// <summary>
        /// The conversion uses the schedule already in this instance, so the stored nominal rate
        /// depends on the schedule at the time of the call. Changing the schedule later through
        /// WithPaymentSchedule keeps that nominal value and does not redo the conversion.
        /// </summary>
        public Preferences WithAnnualEquivalentRate(decimal annualEquivalentRate)
        {
            // ToNominalRate returns a function bound to the current schedule, which the next line
            // applies to the incoming annual equivalent rate.
            var toNominalRate = FinancialFunction.ToNominalRate(PaymentSchedule);
            var nominalRate = toNominalRate(annualEquivalentRate);

            return new Preferences(
                AngleMode,
                DigitGrouping,
                NumberFormat,
                NumberOfDecimalPlaces,
                RemoveTrailingZeros,
                FinancialNumberOfDecimalPlaces,
                FinancialRemoveTrailingZeros,
                TaxRate,
                MarkupRate,
                DiscountRate,
                nominalRate,
                PaymentType,
                PaymentSchedule,
                OperatorPrecedence,
                Theme,
                InteractedWithDownloadForMobile);
        }

        public Preferences WithPaymentType(PaymentType paymentType)
        {
            return new Preferences(
                AngleMode,
                DigitGrouping,
                NumberFormat,
                NumberOfDecimalPlaces,
                RemoveTrailingZeros,
                FinancialNumberOfDecimalPlaces,
                FinancialRemoveTrailingZeros,
                TaxRate,
                MarkupRate,
                DiscountRate,
                InterestRate,
                paymentType,
                PaymentSchedule,
                OperatorPrecedence,
                Theme,
                InteractedWithDownloadForMobile);
        }

        /// <summary>
        /// Only the schedule is replaced and InterestRate keeps its number, but ToInterestRate will
        /// from now on pair that number with the new schedule.
        /// </summary>
        public Preferences WithPaymentSchedule(PaymentSchedule paymentSchedule)
        {
            return new Preferences(
                AngleMode,
                DigitGrouping,
                NumberFormat,
                NumberOfDecimalPlaces,
                RemoveTrailingZeros,
                FinancialNumberOfDecimalPlaces,
                FinancialRemoveTrailingZeros,
                TaxRate,
                MarkupRate,
                DiscountRate,
                InterestRate,
                PaymentType,
                paymentSchedule,
                OperatorPrecedence,
                Theme,
                InteractedWithDownloadForMobile);
        }

        public Preferences WithOperatorPrecedence(bool operatorPrecedence)
        {
            return new Preferences(
                AngleMode,
                DigitGrouping,
                NumberFormat,
                NumberOfDecimalPlaces,
                RemoveTrailingZeros,
                FinancialNumberOfDecimalPlaces,
                FinancialRemoveTrailingZeros,
                TaxRate,
                MarkupRate,
                DiscountRate,
                InterestRate,
                PaymentType,
                PaymentSchedule,
                operatorPrecedence,
                Theme,
                InteractedWithDownloadForMobile);
        }

        public Preferences WithTheme(Theme theme)
        {
            return new Preferences(
                AngleMode,
                DigitGrouping,
                NumberFormat,
                NumberOfDecimalPlaces,
                RemoveTrailingZeros,
                FinancialNumberOfDecimalPlaces,
                FinancialRemoveTrailingZeros,
                TaxRate,
                MarkupRate,
                DiscountRate,
                InterestRate,
                PaymentType,
                PaymentSchedule,
                OperatorPrecedence,
                theme,
                InteractedWithDownloadForMobile);
        }

        /// <summary>
        /// Takes no argument and always passes true, so this method can only turn the flag on.
        /// </summary>
        public Preferences WithInteractedWithDownloadForMobile()
        {
            return new Preferences(
                AngleMode,
                DigitGrouping,
                NumberFormat,
                NumberOfDecimalPlaces,
                RemoveTrailingZeros,
                FinancialNumberOfDecimalPlaces,
                FinancialRemoveTrailingZeros,
                TaxRate,
                MarkupRate,
                DiscountRate,
                InterestRate,
                PaymentType,
                PaymentSchedule,
                OperatorPrecedence,
                Theme,
                true);
        }

        /// <summary>
        /// Ignores the user's NumberFormat, NumberOfDecimalPlaces and RemoveTrailingZeros. Only
        /// DigitGrouping carries over; the rest are the fixed values Automatic, 0 and false. Used
        /// by the basic and programmer dependencies.
        /// </summary>
        public NumberFormatOptions BasicNumberFormatOptions()
        {
            return new NumberFormatOptions(
                DigitGrouping,
                NumberFormat.Automatic,
                0,
                false);
        }

        /// <summary>
        /// Uses all of the user's general display settings; shared by the scientific and units
        /// dependencies.
        /// </summary>
        public NumberFormatOptions ScientificNumberFormatOptions()
        {
            return new NumberFormatOptions(
                DigitGrouping,
                NumberFormat,
                NumberOfDecimalPlaces,
                RemoveTrailingZeros);
        }

        /// <summary>
        /// Forces FixedPoint and takes the decimal places and trailing-zero choice from the
        /// financial fields, not the general ones. Example: FinancialNumberOfDecimalPlaces 2 with
        /// NumberOfDecimalPlaces 6 gives options with 2 places. Used by the financial and currency
        /// dependencies and by rate formatting.
        /// </summary>
        public NumberFormatOptions FinancialNumberFormatOptions()
        {
            return new NumberFormatOptions(
                DigitGrouping,
                NumberFormat.FixedPoint,
                FinancialNumberOfDecimalPlaces,
                FinancialRemoveTrailingZeros);
        }

        /// <summary>
        /// Basic mode computes in decimal with the basic options; ToCurrencyDependencies uses the
        /// same decimal configuration but with the financial options.
        /// </summary>
        public IDependencies<decimal> ToBasicDependencies()
        {
            return DecimalConfiguration.Dependencies(OperatorPrecedence, BasicNumberFormatOptions());
        }

        /// <summary>
        /// Builds a fresh InterestRate and fresh options from this instance on each call, so the
        /// dependencies reflect the settings at call time. A later settings change needs a new call
        /// on the new Preferences.
        /// </summary>
        public IDependencies<decimal> ToFinancialDependencies()
        {
            return FinancialConfiguration.Dependencies(
                OperatorPrecedence,
                FinancialNumberFormatOptions(),
                ToInterestRate(),
                PaymentType);
        }

        /// <summary>
        /// Pairs the stored nominal rate with the current payment schedule.
        /// </summary>
        public InterestRate ToInterestRate()
        {
            return new InterestRate(InterestRate, PaymentSchedule);
        }

        /// <summary>
        /// Programmer mode works on long values and reuses the basic options, so it gets no decimal
        /// places.
        /// </summary>
        public IDependencies<long> ToProgrammerDependencies()
        {
            return LongConfiguration.Dependencies(OperatorPrecedence, BasicNumberFormatOptions());
        }

        /// <summary>
        /// Of the dependency builders here, only this one passes AngleMode.
        /// </summary>
        public IDependencies<double> ToScientificDependencies()
        {
            return ScientificConfiguration.Dependencies(OperatorPrecedence, ScientificNumberFormatOptions(), AngleMode);
        }

        public IDependencies<decimal> ToCurrencyDependencies()
        {
            return DecimalConfiguration.Dependencies(OperatorPrecedence, FinancialNumberFormatOptions());
        }

        /// <summary>
        /// Units mode uses double values and the scientific options, but no angle mode.
        /// </summary>
        public IDependencies<double> ToUnitsDependencies()
        {
            return DoubleConfiguration.Dependencies(OperatorPrecedence, ScientificNumberFormatOptions());
        }

        public string FormattedTaxRate()
        {
            var format = FinancialFormat();

            // The decimal places in the returned string follow FinancialNumberOfDecimalPlaces, not
            // NumberOfDecimalPlaces, because the formatter is built from the financial options.
            return format(TaxRate);
        }

        public string FormattedMarkupRate()
        {
            var format = FinancialFormat();

            return format(MarkupRate);
        }

        public string FormattedDiscountRate()
        {
            var format = FinancialFormat();

            return format(DiscountRate);
        }

        /// <summary>
        /// Shared by the three Formatted*Rate methods. The formatter is rebuilt from this
        /// instance's financial options on every call instead of being cached, so it always matches
        /// the current settings.
        /// </summary>
        private Format<decimal> FinancialFormat()
        {
            var numberFormatOptions = FinancialNumberFormatOptions();

            return DecimalFormatter.Format(numberFormatOptions);
        }
    }

    internal static class Reducers
    {
        /// <summary>
        /// Each case matches the action's runtime type and reads its payload.
        /// </summary>
        public static Preferences Reduce(Preferences model, IReduxAction action)
        {
            // A matched action always yields a new instance, even when the value is unchanged. An
            // action type not listed below, or a null action, matches no case and falls through to
            // return the same model instance. A null model throws NullReferenceException when an
            // action matches.
            switch (action)
            {
                case UpdateAngleModeAction a:
                    return model.WithAngleMode(a.AngleMode);
                case UpdateOperatorPrecedenceAction a:
                    return model.WithOperatorPrecedence(a.OperatorPrecedence);
                case UpdateDigitGroupingAction a:
                    return model.WithDigitGrouping(a.DigitGrouping);
                case UpdateNumberFormatAction a:
                    return model.WithNumberFormat(a.NumberFormat);
                case UpdateNumberOfDecimalPlacesAction a:
                    return model.WithNumberOfDecimalPlaces(a.NumberOfDecimalPlaces);
                case UpdateRemoveTrailingZerosAction a:
                    return model.WithRemoveTrailingZeros(a.RemoveTrailingZeros);
                case UpdateFinancialNumberOfDecimalPlacesAction a:
                    return model.WithFinancialNumberOfDecimalPlaces(a.FinancialNumberOfDecimalPlaces);
                case UpdateFinancialRemoveTrailingZerosAction a:
                    return model.WithFinancialRemoveTrailingZeros(a.FinancialRemoveTrailingZeros);
                case UpdateTaxRateAction a:
                    return model.WithTaxRate(a.Rate);
                case UpdateMarkupRateAction a:
                    return model.WithMarkupRate(a.Rate);
                case UpdateDiscountRateAction a:
                    return model.WithDiscountRate(a.Rate);
                case UpdateNominalRateAction a:
                    return model.WithNominalRate(a.Rate);
                // Goes through WithAnnualEquivalentRate, which converts using the model's current
                // schedule. The result lands in the same InterestRate field as the nominal-rate
                // case above.
                case UpdateAnnualEquivalentRateAction a:
                    return model.WithAnnualEquivalentRate(a.Rate);
                case UpdatePaymentTypeAction a:
                    return model.WithPaymentType(a.PaymentType);
                case UpdatePaymentScheduleAction a:
                    return model.WithPaymentSchedule(a.PaymentSchedule);
                case UpdateThemeAction a:
                    return model.WithTheme(a.Theme);
                // The discard pattern is used because the action has no payload to read.
                case UpdateInteractedWithDownloadForMobileAction _:
                    return model.WithInteractedWithDownloadForMobile();
            }

            return model;
        }
    }
}
