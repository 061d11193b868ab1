using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using System;

namespace CommonLib.ViewModels
{
    public class NavigationAwareDialogWindowViewModel : AbstractBaseViewModel
    {
        private readonly INavigationService _navigationService;
        private AbstractBaseViewModel _currentViewModel;
        /// <summary>
        /// Raised only for Dialog region events, with the sender passed through unchanged.
        /// </summary>
        public event EventHandler<NavigationContext> OnDialogNavigationEvent;
        public NavigationAwareDialogWindowViewModel(INavigationService navigationService, NavigationAwareViewModel InitialViewToDisplay, NavigationParameters navigationParameters)
        {
            _navigationService = navigationService;
            // Set directly so CurrentViewModel is valid before any navigation event arrives.
            _currentViewModel = InitialViewToDisplay;

            // Subscribes before initializing the Dialog region, so any event raised during
            // initialization updates CurrentViewModel.
            _navigationService.OnNavigationEvent += NavigationService_OnNavigationEvent;
            _navigationService.InitNavigationContext(InitialViewToDisplay, navigationParameters, RegionType.Dialog);

        }

        public AbstractBaseViewModel CurrentViewModel => _currentViewModel;

        /// <summary>
        /// Call once when the window closes; until then the service holds this instance through its
        /// event.
        /// </summary>
        public void Closing()
        {
            //we no longer want to handle events from the NavigationService that we injected
            _navigationService.OnNavigationEvent -= NavigationService_OnNavigationEvent;

            //we need to clear home the Navigation History so we dont run into issues later
            //on down the road if ever wanted to open this same type of dialog window again
            _navigationService.ClearNavigationHistory(RegionType.Dialog);
        }

        //this event handler allows our NavigationAwareViewModel to trigger event and have our NavigationAwareDialogWindow to
        //react to changing its DataContext property thereby changing the view
        private void NavigationService_OnNavigationEvent(object sender, NavigationContext e)
        {
            //if RegionType is not a dialog RegionType we do nothing
            if (e.RegionType != RegionType.Dialog)
            {
                return;
            }
            // Updated before the event is raised, so listeners read the new view model.
            _currentViewModel = e.ViewModel;
            OnDialogNavigationEvent?.Invoke(sender, e);
        }
    }
}
