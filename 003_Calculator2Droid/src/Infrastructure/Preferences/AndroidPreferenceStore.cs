/*
 * Keeps user preferences as a string-to-string dictionary whose keys are PreferenceKey names. The
 * file is read only once, in the constructor. After that, reads come from the in-memory
 * dictionary, and each save updates the dictionary and synchronously rewrites the whole file. The
 * typed getters parse the stored text, or the default's text, back into a value, so a key has to
 * be read with the same type it was saved with.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Android.Content;
using Calculator2.Core;
using Calculator2.Core.Financial;
using Calculator2.Core.Scientific;
using Calculator2.Domain.Currencies;
using Calculator2.Domain.Preferences;
using Calculator2.Domain.Units;
using Calculator2.Infrastructure.Preferences;
using Newtonsoft.Json;

namespace Calculator2.Droid.Infrastructure.Preferences {

/// <summary>
/// One value per PreferenceKey, kept as invariant text (enums by name) in a JSON file in the app's
/// files folder. A key never saved reads as its first-run default.
/// </summary>
internal sealed class AndroidPreferenceStore : IPreferenceStore {

    private const string Filename = "Preferences.json";

    /// <summary>
    /// Every key read through Get needs an entry here, or reading a key that was never saved throws
    /// KeyNotFoundException. The boxed type must suit the getter used for that key, such as 20m for
    /// GetDecimal and an enum member for GetEnum.
    /// </summary>
    private static readonly IDictionary<PreferenceKey, object> Defaults = new Dictionary<PreferenceKey, object> {
        {PreferenceKey.AngleMode, AngleMode.Degrees},
        {PreferenceKey.ConvertFromCurrency, CurrencyCode.USD},
        {PreferenceKey.ConvertToCurrency, CurrencyCode.EUR},
        {PreferenceKey.ConvertFromUnit, UnitIdentifier.Metre},
        {PreferenceKey.ConvertToUnit, UnitIdentifier.Foot},
        {PreferenceKey.DigitGrouping, true},
        {PreferenceKey.NumberFormat, NumberFormat.Automatic},
        {PreferenceKey.NumberOfDecimalPlaces, 4},
        {PreferenceKey.RemoveTrailingZeros, true},
        {PreferenceKey.FinancialNumberOfDecimalPlaces, 2},
        {PreferenceKey.FinancialRemoveTrailingZeros, false},
        {PreferenceKey.TaxRate, 20m},
        {PreferenceKey.MarkupRate, 10m},
        {PreferenceKey.DiscountRate, 10m},
        {PreferenceKey.InterestRate, 5m},
        {PreferenceKey.PaymentType, PaymentType.Arrears},
        {PreferenceKey.PaymentSchedule, PaymentSchedule.Monthly},
        {PreferenceKey.OperatorPrecedence, true},
        {PreferenceKey.LastUsedCalculator, Domain.Calculator.Calculator.Basic},
        {PreferenceKey.Theme, Theme.System},
        {PreferenceKey.InteractedWithDownloadForMobile, false}
    };

    private readonly string _filePath;
    /// <summary>
    /// Holds the keys that have been saved; keys never saved are absent and fall back to Defaults.
    /// </summary>
    private readonly Dictionary<string, string> _values;

    public AndroidPreferenceStore(Context context) {
        _filePath = Path.Combine(context.FilesDir.Path, Filename);
        _values = File.Exists(_filePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_filePath))
            : new Dictionary<string, string>();
    }

    /// <summary>
    /// A stored bool is "True" or "False", which bool.Parse accepts in any letter case.
    /// </summary>
    public bool GetBool(PreferenceKey key) => bool.Parse(Get(key));

    public int GetInt(PreferenceKey key) => int.Parse(Get(key), CultureInfo.InvariantCulture);

    public decimal GetDecimal(PreferenceKey key) => decimal.Parse(Get(key), CultureInfo.InvariantCulture);

    /// <summary>
    /// Enum text is the member name, for example "Degrees". A stored name that is no longer a
    /// member of T makes Enum.Parse throw ArgumentException.
    /// </summary>
    public T GetEnum<T>(PreferenceKey key) where T : struct => (T) Enum.Parse(typeof(T), Get(key));

    public void SaveBool(PreferenceKey key, bool value) => Save(key, value);

    public void SaveInt(PreferenceKey key, int value) => Save(key, value);

    public void SaveDecimal(PreferenceKey key, decimal value) => Save(key, value);

    public void SaveEnum<T>(PreferenceKey key, T value) where T : struct => Save(key, value);

    private string Get(PreferenceKey key) {
        // The default is never written to the file, so it stays in effect until a value is saved
        // for that key.
        return _values.TryGetValue(key.ToString(), out var value)
            ? value
            : Convert.ToString(Defaults[key], CultureInfo.InvariantCulture);
    }

    private void Save(PreferenceKey key, object value) {
        // Text that does not match the getter later used for the key makes that getter throw
        // FormatException, for example "4" read with GetBool.
        _values[key.ToString()] = Convert.ToString(value, CultureInfo.InvariantCulture);
        File.WriteAllText(_filePath, JsonConvert.SerializeObject(_values));
    }

}

}
