/*
 * Delegate shape for converting a decimal amount between two currency codes.
 */
using Calculator2.Domain.Currencies;

namespace Calculator2.Domain.CurrencyConverter
{
    delegate decimal ConvertCurrency(decimal value, CurrencyCode convertFromCode, CurrencyCode convertToCode);
}
