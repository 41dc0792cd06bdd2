/*
 * Pairs a currency code with the NumberFormatInfo used to print amounts in it, and keeps a copy of
 * that format's currency symbol.
 */
using System.Globalization;

namespace Calculator2.Domain.Currencies
{
	public class Currency
	{
		#region Public Constructors

		public Currency(CurrencyCode currencyCode, NumberFormatInfo numberFormatInfo)
		{
			CurrencyCode = currencyCode;
			NumberFormatInfo = numberFormatInfo;
			// Symbol is read once, so a later change to the format's CurrencySymbol does not reach
			// it, and a null format throws NullReferenceException here.
			Symbol = numberFormatInfo.CurrencySymbol;
		}

		#endregion Public Constructors
		#region Public Properties

		public CurrencyCode CurrencyCode { get; }

		public string Symbol { get; }

		public NumberFormatInfo NumberFormatInfo { get; }

		#endregion Public Properties
	}
}
