/*
 * Contract for asynchronously opening a URL or starting an email with a given subject.
 */
using System.Threading.Tasks;

namespace Calculator2.Infrastructure
{
    public interface IUriLauncher
    {
        Task OpenUrlAsync(string url);

        Task CreateEmailAsync(string emailAddress, string subject);
    }
}
