/*
 * Progress indicator contract with async show and hide, plus a separate single-call
 * FlashMessageAsync.
 */
using System.Threading.Tasks;

namespace Calculator2.Views.ProgressIndicator
{
    public interface IProgressIndicatorView
    {
        Task FlashMessageAsync(string message);

        Task ShowAsync(string message);

        Task HideAsync();
    }
}
