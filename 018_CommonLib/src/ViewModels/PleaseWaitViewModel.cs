/*
 * View model for a wait screen that adds no state or commands. Its OnNavigatedTo only calls the
 * base hook, which is empty.
 */
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;

namespace CommonLib.ViewModels
{
    public class PleaseWaitViewModel : NavigationAwareViewModel
    {
        public PleaseWaitViewModel(INavigationService navigationService) : base(navigationService)
        {

        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
        }
    }
}
