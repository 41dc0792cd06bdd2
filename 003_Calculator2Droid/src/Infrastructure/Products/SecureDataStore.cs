using System.Collections.Generic;
using System.IO;
using Android.App;
using Newtonsoft.Json;

namespace Calculator2.Droid.Infrastructure.Products {

/// <summary>
/// Key/value pairs kept in one JSON file in the app's private files folder, which only this app
/// can read; each change rewrites the file.
/// </summary>
internal sealed class SecureDataStore {

    private readonly string _filePath;
    private readonly Dictionary<string, string> _values;

    public SecureDataStore(string fileName) {
        _filePath = Path.Combine(Application.Context.FilesDir.Path, fileName);
        _values = File.Exists(_filePath)
            ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_filePath))
            : new Dictionary<string, string>();
    }

    public void SetValue(string key, string value) {
        _values[key] = value;
        File.WriteAllText(_filePath, JsonConvert.SerializeObject(_values));
    }

    public bool HasKey(string key) {
        return _values.ContainsKey(key);
    }

}

}
