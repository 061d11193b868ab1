using App.Menus;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using Zaltaria.NLogger;
using LicensingLib.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UpdateLib.Constants;
using UpdateLib.Models.Builds;
using UpdateLib.Services.Interfaces;

/// <summary>
/// Represents the menu view model.
/// </summary>
public sealed class ControlCenterViewModel : AbstractBaseViewModel, IDisposable
{
    #region Private Variables

    private readonly IUpdateService       _updateService;
    private readonly IDialogService       _dialogService;
    private readonly ILicensingManager    _licensingManager;
    private readonly IAssetPublisher      _assetPublisher;
    private readonly IUpdateMonitor       _updateMonitor;
    private readonly IUpdateSettings      _updateSettings;
    private readonly IAssetUploader       _assetUploader;
    private readonly UpdateMenuViewModel  _updaterViewModel;
    private          bool                 _disposed;
    private          DelegateCommand      _closeWindowCommand;
    private readonly Action<bool>         _controlCenterUpdateHandler;

    #endregion

    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="ControlCenterViewModel"/> class.
    /// </summary>
    /// <param name="userPreferencesViewModel">The user preferences view model.</param>
    /// <param name="updaterViewModel">The updater view model.</param>
    /// <param name="addInManagerViewModel">The add_in manager view model.</param>
    /// <param name="aboutViewModel">The about view model.</param>
    /// <param name="manageVoicesViewModel">The manage voices view model.</param>
    /// <param name="assetUploader">The asset uploader.</param>
    /// <param name="updateSettings">The update settings.</param>
    /// <param name="updateMonitor">The update monitor.</param>
    /// <param name="updateService">The update service.</param>
    /// <param name="dialogService">The dialog service.</param>
    /// <param name="licensingManager">The licensing service.</param>
    /// <param name="localDataService">The local data service.</param>
    /// <param name="assetPublisher">The asset publisher.</param>
    public ControlCenterViewModel(TelteVexMenuViewModel userPreferencesViewModel, UpdateMenuViewModel updaterViewModel,
                            AddInCheckMenuViewModel addInManagerViewModel, SignInMenuViewModel aboutViewModel,
                            VoiceMenuViewModel manageVoicesViewModel, IAssetUploader assetUploader,
                            IUpdateSettings updateSettings,           IUpdateMonitor updateMonitor,
                            IUpdateService updateService,             IDialogService dialogService,
                            ILicensingManager licensingManager,       ILocalDataService localDataService,
                            IAssetPublisher assetPublisher)
    {
        UserPreferencesViewModel = userPreferencesViewModel;
        _updaterViewModel        = updaterViewModel;
        AddInManagerViewModel    = addInManagerViewModel;
        AboutViewModel           = aboutViewModel;
        ManageVoicesViewModel    = manageVoicesViewModel;
        _updateService           = updateService;
        _dialogService           = dialogService;
        _licensingManager        = licensingManager;
        _assetPublisher          = assetPublisher;
        _updateMonitor           = updateMonitor;
        _updateSettings          = updateSettings;
        _assetUploader           = assetUploader;

        // Clean Temp Updates Folder
        try
        {
            // The returned task is not awaited, so this catch only sees exceptions thrown before
            // the call's first await; later failures stay in the discarded task and the
            // constructor never waits for the folder to be cleaned.
            localDataService.CleanFolderAsync(UpdateConstants.TempUpdatesDir, LocalFolderType.App);
        }
        catch (Exception ex)
        {
            NLogger.Error(nameof(ControlCenterViewModel), ex,
                          nameof(RunUpdateFlowAsync));
        }

        // Kept in a field so Dispose removes the same handler that was added. Until then, the
        // update service's event holds a reference to this view model and keeps it reachable.
        _controlCenterUpdateHandler = UpdateNotificationVisibilityUpdate;
        _updateService.ControlCenterUpdateEvent += _controlCenterUpdateHandler;
    }

    #endregion

    #region Properties

    #region ViewModels

    /// <summary>
    /// Gets the user preferences view model.
    /// </summary>
    public TelteVexMenuViewModel UserPreferencesViewModel { get; }

    /// <summary>
    /// Gets the Updater view model.
    /// </summary>
    public UpdateMenuViewModel UpdaterViewModel => _updaterViewModel;

    /// <summary>
    /// Gets the add-in manager view model.
    /// </summary>
    public AddInCheckMenuViewModel AddInManagerViewModel { get; }

    /// <summary>
    /// Gets the about view model.
    /// </summary>
    public SignInMenuViewModel AboutViewModel { get; }

    /// <summary>
    /// Gets the manage voices view model.
    /// </summary>
    public VoiceMenuViewModel ManageVoicesViewModel { get; }

    #endregion

    #region Commands

    /// <summary>
    /// Gets or sets the close window command.
    /// </summary>
    public DelegateCommand CloseWindowCommand
    {
        get => _closeWindowCommand;
        set => _closeWindowCommand = value;
    }

    /// <summary>
    /// User Preferences Command
    /// </summary>
    public DelegateCommand UserPreferencesCommand { get; set; }

    /// <summary>
    /// Updates Command
    /// </summary>
    public DelegateCommand OpenUpdateViewCommand { get; set; }

    /// <summary>
    /// Gets the control center update flag.
    /// </summary>
    public bool IsControlCenterUpdate => _updateSettings.GetControlCenterUpdate();

    #endregion

    #endregion

    #region Methods

    #region Public

    /// <summary>
    /// Open update dialog and verify update availability
    /// </summary>
    public async Task RunUpdateFlowAsync()
    {
        NLogger.Info("Checking for updates...", nameof(RunUpdateFlowAsync));
        // A manual check starts with the control center update flag cleared. Only
        // ControlCenterUpdateEvent, through UpdateNotificationVisibilityUpdate, sets it again, and
        // IsControlCenterUpdate reads it back.
        _updateSettings.SetControlCenterUpdate(false);

        // Older installers are removed before the check, so an update found below is not mixed
        // with leftovers from an earlier run.
        _updateService.CleanControlCenterOlderInstallers();

        // Check for control center updates
        IEnumerable<IVersionableAsset> updatesList = await _updateService.CheckForUpdatesAsync(false);
        // An empty result skips the install path and goes straight to monitoring;
        // UpdaterViewModel.IsUpdateRunning is then left untouched.
        if (updatesList.Any())
        {
            // Set all buttons as disabled
            UpdaterViewModel.IsUpdateRunning = true;

            // Automatic Update or New Update
            if (_updateSettings.GetSettingsService().ControlCenterUpdateTriggeredByAutoUpdate)
            {
                // Execute Update
                await _assetUploader.InstallUpdatesAsync(updatesList);
            }
            else
            {
                // New Functions Update
                await _assetPublisher.PublishAssets(updatesList, true, false);
            }

            // The dialog is closed before IsUpdateRunning is reset, so the buttons are re-enabled
            // only once the upload or publish call has returned.
            await _dialogService.CloseDialog(ResourceStrings.GetText112(), false);

            // Update has been triggered, enable button again
            UpdaterViewModel.IsUpdateRunning = false;
        }
        else
        {
            // Not awaited: monitoring runs on while this method continues, and is started only
            // when no update was found.
            _updateMonitor.StartMonitorAsync();
        }

        // Runs on both paths, so the update menu reloads after an update was handed off as well as
        // when none was found.
        await UpdaterViewModel.CheckAndLoadUpdatesAsync();
        UpdaterViewModel.ViewModelFocus();
    }

    /// <summary>
    /// Initializes the licensing in the background.
    /// </summary>
    public void InitializeLicensingInBackground()
    {
        // Fire-and-forget on the thread pool keeps the licensing sign-in off the calling thread.
        // The task is not returned, so callers cannot await it, and an exception from LogInUser is
        // not observed here.
        Task.Run(LogInUser);
    }

    /// <summary>
    /// Disposes the view model.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    #endregion

    #region Protected

    /// <summary>
    /// Releases the resources.
    /// </summary>
    /// <param name="disposing">Whether or not to dispose.</param>
    protected void Dispose(bool disposing)
    {
        // Repeated Dispose calls return here, so the event is unsubscribed at most once.
        if (_disposed)
        {
            return;
        }

        // The unsubscribe runs only on the explicit Dispose path.
        if (disposing)
        {
            // Unsubscribe from control center updates
            if (_controlCenterUpdateHandler != null)
            {
                _updateService.ControlCenterUpdateEvent -= _controlCenterUpdateHandler;
            }
        }

        // Indicate that the instance has been disposed.
        _disposed = true;
    }

    #endregion

    /// <summary>
    /// Update Control Center Update Notification
    /// </summary>
    /// <param name="value"></param>
    private void UpdateNotificationVisibilityUpdate(bool value)
    {
        // The event's value becomes the control center update flag that IsControlCenterUpdate
        // reports and that RunUpdateFlowAsync clears on a manual check.
        _updateSettings.SetControlCenterUpdate(value);
    }

    /// <summary>
    /// Logs the current user onto the licensing service.
    /// </summary>
    private void LogInUser()
    {
        _licensingManager.InitializeLicensingManager(true);
    }

    #endregion
}
