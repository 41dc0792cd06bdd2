/*
 * Pure reducer for the converter model: each handled action builds a new model, and any other
 * action returns the same instance.
 */
using Flux;

namespace Calculator2.Domain.CurrencyConverter
{
    internal static class Reducers
    {
        public static CurrencyConverterModel Reduce(CurrencyConverterModel model, IReduxAction action)
        {
            switch (action)
            {
                case SetConvertFromCurrencyAction setConvertFromCurrencyAction:
                    return model.WithConvertFromCurrencyCode(setConvertFromCurrencyAction.CurrencyCode);

                case SetConvertToCurrencyAction setConvertToCurrencyAction:
                    return model.WithConvertToCurrencyCode(setConvertToCurrencyAction.CurrencyCode);

                case SetCurrencyConversionAction setCurrencyConversionAction:
                    return new CurrencyConverterModel(setCurrencyConversionAction.CurrencyConversion);

                // The swap reads the current model; for example, from A and to B becomes from B
                // and to A.
                case SwitchCurrencyConversionAction _:
                    return new CurrencyConverterModel(model.ConvertToCode, model.ConvertFromCode);
            }

            return model;
        }
    }
}
