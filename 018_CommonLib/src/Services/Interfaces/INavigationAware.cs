/*
 * Hooks a view model implements to receive the NavigationContext when it is shown or left.
 */
using CommonLib.Models;

namespace CommonLib.Services.Interfaces
{
    public interface INavigationAware
    {
        void OnNavigatedTo(NavigationContext navigationContext);

        void OnNavigatedFrom(NavigationContext navigationContext);
    }
}
