/*
 * Generic asynchronous store that loads and saves a whole value of type T.
 */
using System.Threading.Tasks;

namespace Calculator2.Infrastructure
{
    public interface IDataStore<T>
    {
        Task<T> LoadAsync();

        Task SaveAsync(T content);
    }
}
