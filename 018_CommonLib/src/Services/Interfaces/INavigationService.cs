/*
 * Navigates by view-model type within a region, with back and forward queries and moves. Each
 * region parameter defaults to Main, and Right, ReaderZone and Content share Main's value, so
 * passing them is the same as passing Main.
 */
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.ViewModels;

namespace CommonLib.Services.Interfaces
{
    public interface INavigationService
    {
        public event EventHandler<NavigationContext> OnNavigationEvent;

        public bool CanNavigateBack(RegionType regionType = RegionType.Main);

        public bool CanNavigateForward(RegionType regionType = RegionType.Main);

        public void InitNavigationContext(NavigationAwareViewModel viewModel, NavigationParameters navigationParameters, RegionType regionType = RegionType.Main);

        public void InitNavigationContext(NavigationAwareViewModel viewModel, RegionType regionType = RegionType.Main);

        /// <summary>
        /// navType defaults to NEW. Child, Back and the other aliases of NEW are the same value, so
        /// no implementation can treat them differently.
        /// </summary>
        public void NavigateTo(Type viewModelType, NavigationParameters navigationParameters=null, Action<Boolean> navCallback=null, NavigationType navType=NavigationType.NEW, RegionType regionType=RegionType.Main);

        public void NavigateBack(RegionType regionType= RegionType.Main);

        public void NavigateBack(Type viewModelType, RegionType regionType = RegionType.Main);

        public void NavigateForward(RegionType regionType = RegionType.Main);

        public void ClearNavigationHistory(RegionType regionType = RegionType.Main);

        /// <summary>
        /// Has the same signature as IDialogService.InvokeViewModel.
        /// </summary>
        AbstractBaseViewModel InvokeViewModel(Type viewModelType);
    }
}
