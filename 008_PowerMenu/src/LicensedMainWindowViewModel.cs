/*
 * Main window view model that asks the user to confirm closing the main window unless a bypass
 * flag is set. A failed license check sets that flag so the window can close without a prompt.
 * Licensing starts on a background task, and navigation events keep the current view model in
 * sync.
 */
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using LicensingLib.Services.Interfaces;
using PowerMenu;
using System;
using System.Threading.Tasks;
using System.Windows;

public sealed class LicensedMainWindowViewModel : AbstractBaseMainWindowViewModel
{
    private readonly ILicensingManager _licensingManager;
    private readonly IDialogService _dialogService;
    private bool _bypassExitDialog = false;


    public LicensedMainWindowViewModel(INavigationService navigationService, ILicensingManager licensingManager, IDialogService dialogService) : base(navigationService)
    {
        _licensingManager = licensingManager;
        _dialogService = dialogService;

        // The closing handler is attached only if a main window already exists when this singleton
        // is built, so without one no exit prompt is ever shown.
        if (Application.Current?.MainWindow != null)
        {
            Application.Current.MainWindow.Closing += OnMainWindowClosing;
        }

        _licensingManager.LicenseCheckFailedEvent +=
            OnLicenseCheckFailed;
    }

    public bool BypassExitDialog
    {
        get => _bypassExitDialog;
        set => _bypassExitDialog = value;
    }


    public void NavigateToHome()
    {
        // Subscribing before navigating lets OnNavigationEvent record the home view model, and
        // each call adds another subscription.
        _navigationService.OnNavigationEvent += OnNavigationEvent;
        _navigationService.NavigateTo(typeof(HomeMenuViewModel));
    }

    public void StartLicensingInBackground()
    {
        // Runs on a thread-pool thread so licensing initialization does not block the caller.
        Task.Run(() =>
        {
            _licensingManager.InitializeLicensingManager(true);
        });
    }

    private void OnMainWindowClosing(object? sender, System.ComponentModel.CancelEventArgs e)
    {
        if (BypassExitDialog)
            return;


        // No is the default result, so any answer other than yes sets Cancel and the window stays
        // open.
        if (!_dialogService.ShowYesNoDialog(StatusResources.LocalizedText07(), StatusResources.LocalizedText08(),
                                            null, null, MessageBoxImage.None, MessageBoxResult.No))
        {
            e.Cancel = true;
        }
    }

    private void OnLicenseCheckFailed(object? sender, EventArgs e)
    {
        BypassExitDialog = true;
    }

    private void OnNavigationEvent(object? sender, NavigationContext context)
    {
        _viewModel = context.ViewModel;
    }
}
