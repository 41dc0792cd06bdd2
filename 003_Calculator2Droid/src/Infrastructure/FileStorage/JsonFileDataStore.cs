using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calculator2.Infrastructure;
using Calculator2.Shared.Infrastructure;
using Newtonsoft.Json;

namespace Calculator2.Droid.Infrastructure.FileStorage {

/// <summary>
/// Keeps a list (favourites, history or memory) as one JSON file. A missing or unreadable file
/// loads as an empty list, and a failed write is dropped, so neither call faults.
/// </summary>
internal sealed class JsonFileDataStore<T> : IDataStore<IEnumerable<T>> {

    private readonly IFileStore _fileStore;
    private readonly string _filename;

    public JsonFileDataStore(IFileStore fileStore, string filename) {
        _fileStore = fileStore;
        _filename = filename;
    }

    public async Task<IEnumerable<T>> LoadAsync() {
        try {
            return JsonConvert.DeserializeObject<List<T>>(await _fileStore.ReadAsync(_filename)) ?? new List<T>();
        }
        catch (Exception) {
            return new List<T>();
        }
    }

    public async Task SaveAsync(IEnumerable<T> content) {
        try {
            await _fileStore.WriteAsync(JsonConvert.SerializeObject(content.ToList()), _filename);
        }
        catch (Exception exception) {
            Console.WriteLine(exception);
        }
    }

}

}
