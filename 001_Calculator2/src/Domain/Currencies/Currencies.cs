/*
 * Builds a fixed list of currencies and looks them up by code, pairing each code with a
 * NumberFormatInfo that decides how amounts in that currency are printed. Most entries come from
 * CreateNumberFormat, which fills a fresh culture-neutral format with an explicit symbol, digit
 * count, separators and sign patterns. EUR, BTC, XDR and the XAG, XAU, XPD and XPT codes instead
 * start from a clone of the current culture's format and change only the symbol and its placement.
 * The list is built once, when the class is first used, and All exposes it read-only. Currency
 * searches All.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace Calculator2.Domain.Currencies
{
	/// <summary>
	/// Being static, the class has no instances; every Currency and format below is built in the
	/// type initializer and shared by all callers.
	/// </summary>
	public static class Currencies
	{
		#region Public Methods

		/// <summary>
		/// Scans All in order with First, so if a code were listed twice the earlier entry would
		/// win. Any CurrencyCode value that has no row in Collection throws
		/// InvalidOperationException here at run time rather than failing at compile time. The
		/// returned Currency and its NumberFormatInfo are the shared instances, not copies, so
		/// changing them affects every later caller.
		/// </summary>
		public static Currency Currency(CurrencyCode currencyCode)
		{
			return All.First(x => x.CurrencyCode == currencyCode);
		}

		#endregion Public Methods
		#region Private Methods

		/// <summary>
		/// Starts from a new format instead of the current culture, so these currencies print the
		/// same way whatever the machine's settings. Only the currency fields are set, and
		/// everything else keeps the culture-neutral defaults. The positive pattern is a .NET code
		/// for where the symbol goes: 0 puts it straight before the number, 1 straight after, 2
		/// before with a space and 3 after with a space. A value that a property rejects throws
		/// ArgumentOutOfRangeException inside the type initializer, which callers see as
		/// TypeInitializationException on first use of the class.
		/// </summary>
		private static NumberFormatInfo CreateNumberFormat(string symbol,
		                                                   int decimalDigits,
		                                                   string decimalSeparator,
		                                                   string groupSeparator,
		                                                   int negativePattern,
		                                                   int positivePattern,
		                                                   int[] groupSizes = null)
		{
			// A newly constructed NumberFormatInfo is writable, so the setters below can run
			// without throwing.
			var result = new NumberFormatInfo();
			result.CurrencySymbol = symbol;
			result.CurrencyDecimalDigits = decimalDigits;
			result.CurrencyDecimalSeparator = decimalSeparator;
			result.CurrencyGroupSeparator = groupSeparator;
			result.CurrencyNegativePattern = negativePattern;
			result.CurrencyPositivePattern = positivePattern;
			// Null group sizes fall back to {3}, so 1234567 prints as 1,234,567 with a ","
			// separator. With {3, 2}, as for INR, the first group holds three digits and the last
			// size repeats to the left, so the same number prints as 12,34,567.
			result.CurrencyGroupSizes = groupSizes ?? new int[]{3};
			return result;
		}

		/// <summary>
		/// Takes every setting from the current culture at the moment the class is initialized and
		/// swaps in only the symbol. EUR amounts therefore use that culture's separators, digit
		/// count and sign placement, and a culture change made afterwards is not picked up.
		/// </summary>
		private static NumberFormatInfo EURNumberFormatInfo()
		{
			// The clone is needed because the current culture's NumberFormat may be read-only, and
			// setting a property on a read-only instance throws InvalidOperationException. The
			// clone is writable and belongs to this entry alone.
			NumberFormatInfo temp = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
			temp.CurrencySymbol = "€";
		    return temp;
		}

		/// <summary>
		/// Like the EUR format, this follows the current culture except that the symbol is fixed
		/// and placed after the number. Under a culture with "," groups, "." decimals and two
		/// digits, 1234.5 prints as "1,234.50 BTC" and -1234.5 as "-1,234.50 BTC".
		/// </summary>
		private static NumberFormatInfo BTCNumberFormatInfo()
		{
			NumberFormatInfo temp = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
			temp.CurrencySymbol = "BTC";
			// Negative pattern 8 is "-n $" and positive pattern 3 is "n $": the minus sign comes
			// first and the symbol last, after a space.
			temp.CurrencyNegativePattern = 8;
			temp.CurrencyPositivePattern = 3;
			return temp;
		}

		/// <summary>
		/// Each call returns a new clone, so XAG, XAU, XPD and XPT each own a separate
		/// NumberFormatInfo, even though all four print "oz t" after the number, as in "12.50 oz
		/// t". Changing one entry's format leaves the other three alone.
		/// </summary>
		private static NumberFormatInfo XANumberFormatInfo()
		{
			NumberFormatInfo temp = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
			temp.CurrencySymbol = "oz t";
			temp.CurrencyNegativePattern = 8;
			temp.CurrencyPositivePattern = 3;
			return temp;
		}

		/// <summary>
		/// Uses the same placement as BTC with "SDR" as the suffix, for example "-3.25 SDR" under a
		/// culture that uses "." for decimals.
		/// </summary>
		private static NumberFormatInfo XDRNumberFormatInfo()
		{
			NumberFormatInfo temp = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
			temp.CurrencySymbol = "SDR";
			temp.CurrencyNegativePattern = 8;
			temp.CurrencyPositivePattern = 3;
			return temp;
		}

		private static readonly Collection<Currency> Collection = new Collection<Currency>
		{
			new Currency(CurrencyCode.AED, CreateNumberFormat("\u200Eد.إ.\u200F\u200E", 2, ".", ",", 3, 2)),
			new Currency(CurrencyCode.AFN, CreateNumberFormat("\u200E؋\u200E", 2, ".", ",", 3, 0)),
			new Currency(CurrencyCode.ALL, CreateNumberFormat(@"Lekë", 0, ",", " ", 8, 3)),
			new Currency(CurrencyCode.AMD, CreateNumberFormat(@"AMD", 2, ".", ",", 8, 3)),
			new Currency(CurrencyCode.ANG, CreateNumberFormat(@"NAƒ", 2, ",", ".", 12, 2)),
			new Currency(CurrencyCode.AOA, CreateNumberFormat(@"Kz", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.ARS, CreateNumberFormat(@"$", 2, ",", ".", 1, 0)),
			new Currency(CurrencyCode.AUD, CreateNumberFormat(@"$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.AWG, CreateNumberFormat(@"ƒ", 2, ",", ".", 12, 2)),
			new Currency(CurrencyCode.AZN, CreateNumberFormat(@"₼", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.BAM, CreateNumberFormat(@"КМ", 2, ",", ".", 8, 3)),
			new Currency(CurrencyCode.BBD, CreateNumberFormat(@"Bds$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.BDT, CreateNumberFormat(@"৳", 2, ".", ",", 12, 2, new[]{3, 2})),
			new Currency(CurrencyCode.BGN, CreateNumberFormat(@"лв.", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.BHD, CreateNumberFormat("\u200Eد.ب.\u200F\u200E", 3, ".", ",", 3, 2)),
			new Currency(CurrencyCode.BIF, CreateNumberFormat("FBu", 0, ",", " ", 8, 3)),
			new Currency(CurrencyCode.BMD, CreateNumberFormat(@"$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.BND, CreateNumberFormat(@"$", 2, ",", ".", 9, 2)),
			new Currency(CurrencyCode.BOB, CreateNumberFormat("Bs", 2, ",", ".", 1, 0)),
			new Currency(CurrencyCode.BRL, CreateNumberFormat("R$", 2, ",", ".", 9, 2)),
			new Currency(CurrencyCode.BSD, CreateNumberFormat(@"B$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.BTC, BTCNumberFormatInfo()),
			new Currency(CurrencyCode.BTN, CreateNumberFormat(@"Nu.", 2, ".", ",", 12, 2, new[]{3, 2})),
			new Currency(CurrencyCode.BWP, CreateNumberFormat(@"P", 2, ".", " ", 1, 0)),
			new Currency(CurrencyCode.BYN, CreateNumberFormat(@"Br", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.BZD, CreateNumberFormat(@"$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.CAD, CreateNumberFormat(@"$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.CDF, CreateNumberFormat(@"FC", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.CHF, CreateNumberFormat("CHF", 2, ".", "'", 2, 2)),
			new Currency(CurrencyCode.CLF, CreateNumberFormat(@"$", 0, ",", ".", 2, 0)),
			new Currency(CurrencyCode.CLP, CreateNumberFormat(@"$", 0, ",", ".", 2, 0)),
			new Currency(CurrencyCode.CNH, CreateNumberFormat(@"¥", 2, ".", ",", 2, 0)),
			new Currency(CurrencyCode.CNY, CreateNumberFormat(@"¥", 2, ".", ",", 2, 0)),
			new Currency(CurrencyCode.COP, CreateNumberFormat(@"$", 0, ",", ".", 1, 0)),
			new Currency(CurrencyCode.CRC, CreateNumberFormat(@"₡", 0, ",", ".", 1, 0)),
			new Currency(CurrencyCode.CUC, CreateNumberFormat(@"CUC$", 2, ".", ",", 0, 0)),
			new Currency(CurrencyCode.CUP, CreateNumberFormat(@"$MN", 2, ".", ",", 0, 0)),
			new Currency(CurrencyCode.CVE, CreateNumberFormat(@"$", 2, ",", ".", 9, 2)),
			new Currency(CurrencyCode.CZK, CreateNumberFormat(@"Kč", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.DJF, CreateNumberFormat(@"Fdj", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.DKK, CreateNumberFormat(@"kr.", 2, ",", ".", 12, 2)),
			new Currency(CurrencyCode.DOP, CreateNumberFormat(@"$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.DZD, CreateNumberFormat("\u200Eد.ج.\u200E\u200F", 2, ".", ",", 3, 2)),
			new Currency(CurrencyCode.EGP, CreateNumberFormat("\u200Eج.م.\u200F\u200E", 2, ".", ",", 3, 2)),
			new Currency(CurrencyCode.ERN, CreateNumberFormat(@"Nfk", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.ETB, CreateNumberFormat(@"Br", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.EUR, EURNumberFormatInfo()),
			new Currency(CurrencyCode.FJD, CreateNumberFormat(@"FJ$", 2, ".", ",", 0, 0)),
			new Currency(CurrencyCode.FKP, CreateNumberFormat(@"FK£", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.GBP, CreateNumberFormat("£", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.GEL, CreateNumberFormat("GEL", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.GGP, CreateNumberFormat(@"£", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.GHS, CreateNumberFormat(@"GH₵", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.GIP, CreateNumberFormat(@"£", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.GMD, CreateNumberFormat(@"D", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.GNF, CreateNumberFormat(@"FG", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.GTQ, CreateNumberFormat(@"Q", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.GYD, CreateNumberFormat(@"G$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.HKD, CreateNumberFormat(@"HK$", 2, ".", ",", 0, 0)),
			new Currency(CurrencyCode.HNL, CreateNumberFormat(@"L", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.HRK, CreateNumberFormat(@"kn", 2, ",", ".", 8, 3)),
			new Currency(CurrencyCode.HTG, CreateNumberFormat(@"G", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.HUF, CreateNumberFormat("HUF", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.IDR, CreateNumberFormat(@"Rp", 0, ",", ".", 1, 0)),
			new Currency(CurrencyCode.ILS, CreateNumberFormat("₪", 2, ".", ",", 2, 2)),
			new Currency(CurrencyCode.IMP, CreateNumberFormat(@"M£", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.INR, CreateNumberFormat(@"₹", 2, ".", ",", 12, 2, new[]{3, 2})),
			new Currency(CurrencyCode.IQD, CreateNumberFormat("\u200Eد.ع.\u200F\u200E", 2, ".", ",", 3, 2)),
			new Currency(CurrencyCode.IRR, CreateNumberFormat("\u200Eريال\u200E", 2, "/", ",", 3, 0)),
			new Currency(CurrencyCode.ISK, CreateNumberFormat("kr.", 0, ",", ".", 8, 3)),
			new Currency(CurrencyCode.JEP, CreateNumberFormat(@"£", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.JMD, CreateNumberFormat(@"$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.JOD, CreateNumberFormat("\u200Eد.ا.\u200F\u200E", 3, ".", ",", 3, 2)),
			new Currency(CurrencyCode.JPY, CreateNumberFormat(@"¥", 0, ".", ",", 1, 0)),
			new Currency(CurrencyCode.KES, CreateNumberFormat(@"Ksh", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.KGS, CreateNumberFormat(@"сом", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.KHR, CreateNumberFormat("៛", 2, ".", ",", 5, 1)),
			new Currency(CurrencyCode.KMF, CreateNumberFormat(@"CF", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.KPW, CreateNumberFormat(@"₩", 0, ".", ",", 1, 0)),
			new Currency(CurrencyCode.KRW, CreateNumberFormat(@"₩", 0, ".", ",", 1, 0)),
			new Currency(CurrencyCode.KWD, CreateNumberFormat("\u200Eد.ك.\u200F\u200E", 3, ".", ",", 3, 2)),
			new Currency(CurrencyCode.KYD, CreateNumberFormat(@"$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.KZT, CreateNumberFormat(@"₸", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.LAK, CreateNumberFormat(@"₭", 0, ",", ".", 2, 0)),
			new Currency(CurrencyCode.LBP, CreateNumberFormat("\u200Eل.ل.\u200F\u200E", 2, ".", ",", 3, 2)),
			new Currency(CurrencyCode.LKR, CreateNumberFormat(@"රු.", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.LRD, CreateNumberFormat(@"L$", 2, ".", ",", 0, 0)),
			new Currency(CurrencyCode.LSL, CreateNumberFormat(@"L", 2, ".", " ", 1, 0)),
			new Currency(CurrencyCode.LYD, CreateNumberFormat("\u200Eد.ل.\u200F\u200E", 3, ".", ",", 3, 0)),
			new Currency(CurrencyCode.MAD, CreateNumberFormat("\u200Eد.م.\u200F\u200E", 2, ".", ",", 3, 2)),
			new Currency(CurrencyCode.MDL, CreateNumberFormat(@"L", 2, ",", ".", 8, 3)),
			new Currency(CurrencyCode.MGA, CreateNumberFormat(@"Ar", 0, ".", ",", 1, 0)),
			new Currency(CurrencyCode.MKD, CreateNumberFormat(@"ден", 2, ",", ".", 9, 2)),
			new Currency(CurrencyCode.MMK, CreateNumberFormat(@"K", 0, ".", ",", 9, 2)),
			new Currency(CurrencyCode.MNT, CreateNumberFormat("₮", 0, ".", ",", 9, 2)),
			new Currency(CurrencyCode.MOP, CreateNumberFormat(@"MOP", 2, ".", ",", 0, 0)),
			new Currency(CurrencyCode.MRU, CreateNumberFormat("\u200Eأوقية\u200E\u200E", 2, ".", ",", 3, 2)),
			new Currency(CurrencyCode.MUR, CreateNumberFormat("₨\u200E", 2, ".", ",", 12, 2, new[]{3, 2})),
			new Currency(CurrencyCode.MVR, CreateNumberFormat(@"Rf", 2, ".", ",", 10, 3)),
			new Currency(CurrencyCode.MWK, CreateNumberFormat("MK\u200E", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.MXN, CreateNumberFormat(@"$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.MYR, CreateNumberFormat(@"RM", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.MZN, CreateNumberFormat("MT\u200E", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.NAD, CreateNumberFormat(@"N$", 2, ".", ",", 0, 0)),
			new Currency(CurrencyCode.NGN, CreateNumberFormat(@"₦", 2, ".", ",", 9, 2)),
			new Currency(CurrencyCode.NIO, CreateNumberFormat(@"C$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.NOK, CreateNumberFormat("kr", 2, ",", " ", 9, 2)),
			new Currency(CurrencyCode.NPR, CreateNumberFormat(@"रु", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.NZD, CreateNumberFormat(@"$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.OMR, CreateNumberFormat("\u200Eر.ع.\u200F\u200E", 3, ".", ",", 3, 2)),
			new Currency(CurrencyCode.PAB, CreateNumberFormat(@"B/.", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.PEN, CreateNumberFormat(@"S/.", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.PGK, CreateNumberFormat(@"K", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.PHP, CreateNumberFormat(@"₱", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.PKR, CreateNumberFormat(@"Rs", 2, ".", ",", 3, 0)),
			new Currency(CurrencyCode.PLN, CreateNumberFormat(@"zł", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.PYG, CreateNumberFormat(@"₲", 0, ",", ".", 12, 2)),
			new Currency(CurrencyCode.QAR, CreateNumberFormat("\u200Eر.ق.\u200F\u200E", 2, ".", ",", 3, 2)),
			new Currency(CurrencyCode.RON, CreateNumberFormat(@"RON", 2, ",", ".", 8, 3)),
			new Currency(CurrencyCode.RSD, CreateNumberFormat("дин.", 2, ",", ".", 8, 3)),
			new Currency(CurrencyCode.RUB, CreateNumberFormat(@"₽", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.RWF, CreateNumberFormat(@"FRw", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.SAR, CreateNumberFormat("\u200Eر.س.\u200F\u200E", 2, ".", ",", 3, 2)),
			new Currency(CurrencyCode.SBD, CreateNumberFormat(@"SI$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.SCR, CreateNumberFormat(@"SR", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.SDG, CreateNumberFormat("\u200Eج.س.\u200E", 2, ".", ",", 3, 2)),
			new Currency(CurrencyCode.SEK, CreateNumberFormat("kr", 2, ",", ".", 8, 3)),
			new Currency(CurrencyCode.SGD, CreateNumberFormat(@"$", 2, ".", ",", 0, 0)),
			new Currency(CurrencyCode.SHP, CreateNumberFormat(@"£", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.SLL, CreateNumberFormat(@"Le", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.SOS, CreateNumberFormat(@"S", 0, ".", ",", 1, 0)),
			new Currency(CurrencyCode.SRD, CreateNumberFormat(@"$", 2, ".", ",", 0, 0)),
			new Currency(CurrencyCode.SSP, CreateNumberFormat(@"£", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.STN, CreateNumberFormat(@"Db", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.SYP, CreateNumberFormat("\u200Eل.س.\u200F\u200E", 2, ".", ",", 3, 2)),
			new Currency(CurrencyCode.SZL, CreateNumberFormat(@"L", 2, ".", " ", 1, 0)),
			new Currency(CurrencyCode.THB, CreateNumberFormat(@"฿", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.TJS, CreateNumberFormat("смн", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.TMT, CreateNumberFormat(@"m.", 2, ",", " ", 5, 1)),
			new Currency(CurrencyCode.TND, CreateNumberFormat("\u200Eد.ت.\u200F\u200E", 3, ".", ",", 3, 2)),
			new Currency(CurrencyCode.TOP, CreateNumberFormat(@"T$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.TRY, CreateNumberFormat("₺", 2, ",", ".", 8, 3)),
			new Currency(CurrencyCode.TTD, CreateNumberFormat(@"$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.TWD, CreateNumberFormat(@"NT$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.TZS, CreateNumberFormat(@"TSh", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.UAH, CreateNumberFormat(@"₴", 2, ",", " ", 5, 2)),
			new Currency(CurrencyCode.UGX, CreateNumberFormat(@"USh", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.USD, CreateNumberFormat(@"$", 2, ".", ",", 0, 0)),
			new Currency(CurrencyCode.UYU, CreateNumberFormat(@"$", 2, ",", ".", 9, 2)),
			new Currency(CurrencyCode.UZS, CreateNumberFormat(@"сўм", 0, ",", " ", 9, 2)),
			new Currency(CurrencyCode.VEF, CreateNumberFormat("Bs.", 2, ",", ".", 2, 0)),
			new Currency(CurrencyCode.VES, CreateNumberFormat("Bs.S.", 2, ",", ".", 2, 0)),
			new Currency(CurrencyCode.VND, CreateNumberFormat(@"₫", 2, ",", ".", 8, 3)),
			new Currency(CurrencyCode.VUV, CreateNumberFormat(@"VT", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.WST, CreateNumberFormat(@"WS$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.XAF, CreateNumberFormat("FCFA", 0, ",", " ", 8, 3)),
			new Currency(CurrencyCode.XAG, XANumberFormatInfo()),
			new Currency(CurrencyCode.XAU, XANumberFormatInfo()),
			new Currency(CurrencyCode.XCD, CreateNumberFormat(@"EC$", 2, ".", ",", 1, 0)),
			new Currency(CurrencyCode.XDR, XDRNumberFormatInfo()),
			new Currency(CurrencyCode.XOF, CreateNumberFormat(@"CFA", 0, ",", " ", 8, 3)),
			new Currency(CurrencyCode.XPD, XANumberFormatInfo()),
			new Currency(CurrencyCode.XPF, CreateNumberFormat(@"F", 2, ",", " ", 8, 3)),
			new Currency(CurrencyCode.XPT, XANumberFormatInfo()),
			new Currency(CurrencyCode.YER, CreateNumberFormat("\u200Eر.ي.\u200F\u200E", 2, ".", ",", 3, 2)),
			new Currency(CurrencyCode.ZAR, CreateNumberFormat(@"R", 2, ",", " ", 1, 0)),
			new Currency(CurrencyCode.ZMW, CreateNumberFormat("ZMW", 2, ".", ",", 1, 0))
		};

		#endregion Private Methods
		#region Public Properties

		/// <summary>
		/// Wraps Collection rather than copying it, so the list cannot be changed through All.
		/// Collection must already hold its entries when this initializer runs. It does, because
		/// static initializers execute in textual order; moving this property above Collection
		/// would pass null and make the type initializer fail.
		/// </summary>
		public static ReadOnlyCollection<Currency> All { get; } = new ReadOnlyCollection<Currency>(Collection);

		#endregion Public Properties
	}
}
