/*
 * Exposes a page's view model; covariant T allows reading it as a base type.
 */
namespace Calculator2.Views
{
    public interface IPageOrchestrator<out T>
    {
        T ViewModel { get; }
    }
}
