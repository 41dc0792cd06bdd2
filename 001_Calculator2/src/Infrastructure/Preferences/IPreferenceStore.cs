/*
 * Typed preference storage keyed by PreferenceKey. Each Get method is paired with a matching Save
 * method for bool, int, decimal and enum values.
 */
namespace Calculator2.Infrastructure.Preferences
{
    public interface IPreferenceStore
    {
        bool GetBool(PreferenceKey key);

        int GetInt(PreferenceKey key);

        decimal GetDecimal(PreferenceKey key);

        /// <summary>
        /// The struct constraint admits any value type, so the signature alone does not limit T to
        /// enums.
        /// </summary>
        T GetEnum<T>(PreferenceKey key)
            where T : struct;

        void SaveBool(PreferenceKey key, bool value);

        void SaveInt(PreferenceKey key, int value);

        void SaveDecimal(PreferenceKey key, decimal value);

        void SaveEnum<T>(PreferenceKey key, T value)
            where T : struct;
    }
}
