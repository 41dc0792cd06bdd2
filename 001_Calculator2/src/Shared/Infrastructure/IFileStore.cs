using System.Threading.Tasks;

namespace Calculator2.Shared.Infrastructure
{
    /// <summary>
    /// Reads and writes whole text files by name, relative to the folder the store stands for.
    /// </summary>
    public interface IFileStore
    {
        Task<string> ReadAsync(string filename);

        Task WriteAsync(string content, string filename);
    }
}
