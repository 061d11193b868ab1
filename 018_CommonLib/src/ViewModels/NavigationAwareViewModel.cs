/*
 * Base for view models that take part in navigation. It keeps the navigation service for
 * subclasses and provides empty virtual OnNavigatedTo and OnNavigatedFrom hooks, which subclasses
 * override to read parameters or clear state.
 */
using CommonLib.Services.Interfaces;

namespace CommonLib.ViewModels
{
    public class NavigationAwareViewModel : AbstractBaseViewModel, INavigationAware
    {
        protected INavigationService _navigationService;

        public NavigationAwareViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public virtual void OnNavigatedTo(Models.NavigationContext navigationContext)
        {
        }
        public virtual void OnNavigatedFrom(Models.NavigationContext navigationContext)
        {
        }
    }
}
