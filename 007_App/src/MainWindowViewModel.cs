/*
 * Starts the main window. Activate runs licensing setup on a thread-pool task without waiting for
 * it, subscribes to navigation events and opens the file menu. Each navigation event then stores
 * its view model as the current one.
 */
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using LicensingLib.Services.Interfaces;

public sealed class MainWindowViewModel : AbstractBaseMainWindowViewModel
{
    private ILicensingManager _licensingManager;

    public MainWindowViewModel(INavigationService navigationService, ILicensingManager licensingManager) : base(navigationService)
    {
        _licensingManager = licensingManager;
    }

    public void Activate()
    {
        Task.Run(InitializeInternals);
        // Subscribing before the first NavigateTo lets the handler catch the file-menu navigation.
        _navigationService.OnNavigationEvent += NavigationService_Navigated;
        _navigationService.NavigateTo(typeof(FileMenuViewModel));
    }

    private void InitializeInternals()
    {
        _licensingManager.InitializeLicensingManager(false);
    }

    private void NavigationService_Navigated(object? sender, NavigationContext navigationContext)
    {
        _viewModel = navigationContext.ViewModel;
    }
}
