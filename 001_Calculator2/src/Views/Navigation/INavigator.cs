/*
 * Contract for navigating to a given Page or going back.
 */
using Calculator2.Domain.Navigation;

namespace Calculator2.Views.Navigation
{
    public interface INavigator
    {
        void NavigateTo(Page page);

        void GoBack();
    }
}
