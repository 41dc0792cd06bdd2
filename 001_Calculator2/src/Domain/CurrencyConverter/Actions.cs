/*
 * Immutable action payloads for the currency converter; each one carries its data in a get-only
 * property set by the constructor.
 */
using Calculator2.Domain.Currencies;
using Flux;

namespace Calculator2.Domain.CurrencyConverter
{
    /// <summary>
    /// This action names no side. ActionTransformers.Transform turns it into the from or to action.
    /// Reducers has no case for it, so if it arrives untransformed the model stays the same.
    /// </summary>
    internal class SetConvertFromOrToCurrencyAction : IReduxAction
    {
        public SetConvertFromOrToCurrencyAction(CurrencyCode currencyCode)
        {
            CurrencyCode = currencyCode;
        }

        public CurrencyCode CurrencyCode { get; }
    }

    internal class SetConvertFromCurrencyAction : IReduxAction
    {
        public SetConvertFromCurrencyAction(CurrencyCode currencyCode)
        {
            CurrencyCode = currencyCode;
        }

        public CurrencyCode CurrencyCode { get; }
    }

    internal class SetConvertToCurrencyAction : IReduxAction
    {
        public SetConvertToCurrencyAction(CurrencyCode currencyCode)
        {
            CurrencyCode = currencyCode;
        }

        public CurrencyCode CurrencyCode { get; }
    }
    
    /// <summary>
    /// Only the two codes of the conversion reach the model; Reducers does not keep the amount.
    /// </summary>
    internal class SetCurrencyConversionAction : IReduxAction
    {
        public SetCurrencyConversionAction(CurrencyConversion currencyConversion)
        {
            CurrencyConversion = currencyConversion;
        }

        public CurrencyConversion CurrencyConversion { get; }
    }

    /// <summary>
    /// Carries no data: the reducer swaps the current from and to codes.
    /// </summary>
    internal class SwitchCurrencyConversionAction : IReduxAction { }
}
