/*
 * View model for an update menu that lists update items, checks for updates and starts an install.
 * `CheckAndLoadUpdatesAsync` fills the list in one of two ways. When online, it merges installed
 * builds, appcast assets and the available updates from the update service; when offline, it lists
 * the installed builds only. The check and install commands show connection prompts first, then
 * reload the list inside a please-wait dialog. An `isLoading` guard stops overlapping reloads, and
 * `IsUpdateRunning` stops overlapping installs.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using Zaltaria.NLogger;
using LicensingLib.Services.Interfaces;
using UpdateLib.Models.Builds;
using UpdateLib.Services.Interfaces;

namespace App.Menus;

public class UpdateMenuViewModel : AbstractBaseMenuViewModel
{
    protected readonly INetworkingService networkingService;
    protected readonly IUpdateService updateService;
    protected readonly IDialogService dialogService;
    protected readonly ILicensingManager licensingManager;
    protected readonly IAssetPublisher downloader;
    protected readonly IStartable mainWindowHelper;
    protected readonly IUpdateSettings settings;

    private DelegateCommand onUpdateInstallCommand;
    private DelegateCommand onCheckForUpdatesCommand;

    /// <summary>
    /// Set only for the length of a `RunUpdateAsync` call; a second run is skipped while it is
    /// true.
    /// </summary>
    private bool isUpdateRunning;
    /// <summary>
    /// Re-entry guard for `CheckAndLoadUpdatesAsync`; it is cleared in its `finally` block, so a
    /// failed load does not block later reloads.
    /// </summary>
    private bool isLoading;

    public UpdateMenuViewModel(
        IUpdateSettings settingsCollection,
        IStartable mainWindowHelper,
        INetworkingService networkingService,
        IUpdateService updateService,
        INavigationService navigationService,
        IDialogService dialogService,
        ILicensingManager licensingManager,
        IAssetPublisher updateInstallationService)
        : base(navigationService)
    {
        this.updateService = updateService;
        this.dialogService = dialogService;
        this.licensingManager = licensingManager;
        this.networkingService = networkingService;
        downloader = updateInstallationService;
        mainWindowHelper = mainWindowHelper;
        settings = settingsCollection;

        OnUpdateInstallCommand = new DelegateCommand(OnUpdateInstall);
        OnCheckForUpdatesCommand = new DelegateCommand(OnCheckForUpdates);
    }

    public DelegateCommand OnUpdateInstallCommand
    {
        get => onUpdateInstallCommand;
        set => onUpdateInstallCommand = value;
    }

    public DelegateCommand OnCheckForUpdatesCommand
    {
        get => onCheckForUpdatesCommand;
        set => onCheckForUpdatesCommand = value;
    }

    public bool IsUpdateRunning
    {
        get => isUpdateRunning;
        set => isUpdateRunning = value;
    }

    /// <summary>
    /// Returns at once if a load is already in progress. Otherwise it starts a license check and
    /// picks the online or offline loading path from the current connectivity.
    /// </summary>
    public async Task CheckAndLoadUpdatesAsync()
    {
        if (isLoading)
        {
            return;
        }

        NLogger.Info("viewmodel focus", "System");
        // The license check runs on the thread pool and is not awaited, so it runs alongside the
        // load and its outcome is not observed here.
        _ = Task.Run(RunLicenseCheck);
        isLoading = true;

        try
        {
            isLoading = true;

            if (networkingService.IsConnectedToInternet())
            {
                await LoadAssetsAsync();
            }
            else
            {
                await LoadItemsAsync();
            }
        }
        finally
        {
            isLoading = false;
        }
    }

    /// <summary>
    /// Does nothing unless the current selection is an `UpdateMenuItem`.
    /// </summary>
    public override void TriggerSelectedItem()
    {
        if (_selectedItem is not UpdateMenuItem)
        {
            return;
        }

        if (_selectedItem is UpdateMenuItem menuItem)
        {
            menuItem.TriggerItem();
        }
    }

    /// <summary>
    /// The guards run in order: the no-connection message, then the restricted-connection
    /// confirmation, then the running check. A declined confirmation ends the call before the flag
    /// is set.
    /// </summary>
    public async Task RunUpdateAsync()
    {
        if (!EnsureConnected() || !ConfirmRestrictedConnection() || IsUpdateRunning)
        {
            return;
        }

        IsUpdateRunning = true;

        try
        {
            // Both prompt dates below are reset to now only after this publish completes without
            // throwing.
            await downloader.PublishAssets(Array.Empty<IVersionableAsset>(), false, true);

            settings.GetSettingsService().NextAutoUpdateRunningApplicationPromptDate = DateTime.Now;

            settings.SetNextUpdateNotificationDate(DateTime.Now);
            // The list is reloaded inside a please-wait dialog so the menu reflects the state
            // after publishing.
            dialogService.ShowPleaseWaitDialog(ResourceStrings.GetText025(), CheckAndLoadUpdatesAsync);
            NLogger.Debug("begin update run", "System");
            ViewModelFocus();
        }
        finally
        {
            // Cleared even if publishing throws, so a later install can still start.
            IsUpdateRunning = false;
        }
    }

    /// <summary>
    /// When offline, the no-connection message is shown and the list is still reloaded, which takes
    /// the offline path of installed builds only.
    /// </summary>
    private void OnCheckForUpdates(object parameter)
    {
        if (!EnsureConnected())
        {
            dialogService.ShowPleaseWaitDialog(ResourceStrings.GetText025(), CheckAndLoadUpdatesAsync);
            ViewModelFocus();
            return;
        }

        if (!ConfirmRestrictedConnection())
        {
            return;
        }

        // A missing parameter counts as `true`, so the "no updates" message is shown by default.
        if (parameter == null)
        {
            parameter = true;
        }

        dialogService.ShowPleaseWaitDialog(ResourceStrings.GetText025(), CheckAndLoadUpdatesAsync);

        // `All` is true for an empty list too, so with no items and `showMessage` true the message
        // still appears.
        if (_listItems.Cast<UpdateMenuItem>().All(item => !(item.Update.UpdateStatus == UpdateStatus.UpdateAvailable))
            && parameter is bool showMessage && showMessage)
        {
            dialogService.ShowGenericMessageBox(ResourceStrings.GetText077());
        }

        ViewModelFocus();
    }

    private bool EnsureConnected()
    {
        if (networkingService.IsConnectedToInternet())
        {
            return true;
        }

        dialogService.ShowGenericMessageBox(ResourceStrings.GetText026());
        return false;
    }

    /// <summary>
    /// On an unrestricted connection this returns true without asking. Otherwise the user's answer
    /// to a yes/no question, which defaults to Yes, decides whether to go on.
    /// </summary>
    private bool ConfirmRestrictedConnection()
    {
        if (networkingService.IsConnectionUnrestricted())
        {
            return true;
        }

        var confirmed = dialogService.ShowYesNoDialog(ResourceStrings.GetText029(), ResourceStrings.GetText030(), null, null, MessageBoxImage.Question, MessageBoxResult.Yes);
        return confirmed;
    }

    /// <summary>
    /// Declared `async void` so it fits the command's callback shape; exceptions from
    /// `RunUpdateAsync` are not returned to the command.
    /// </summary>
    private async void OnUpdateInstall()
    {
        await RunUpdateAsync();
    }

    private void RunLicenseCheck()
    {
        licensingManager.DoLicenseCheck(false);
    }

    /// <summary>
    /// Builds lookups keyed by asset `Id` for installed builds and for available updates. Each
    /// appcast asset except "diagnostics" is paired with both versions, using null when the `Id` is
    /// missing. For example, an appcast asset that is not installed gets a null installed version.
    /// </summary>
    private async Task LoadAssetsAsync()
    {
        NLogger.Info("refreshing, check for updates", "System");
        var currentBuilds = await updateService.GetCurrentBuildsAsync();
        var installedVersions = BuildExtensions.ToVersionDictionary(currentBuilds);
        var availableAssets = await updateService.GetAvailableAppcastAssetsAsync();
        var updates = await updateService.CheckForUpdatesAsync(true);
        var availableVersions = BuildExtensions.ToVersionDictionary(updates);

        // This query is deferred and runs only when `SetItems` enumerates it. Items are sorted by
        // `UpdateStatus` descending, then by `Name`.
        var menuItems = availableAssets
            .Where(asset => !asset.Id.Equals("diagnostics"))
            .Select(asset => BuildExtensions.ToAssetInfoWithVersions(
                asset,
                updateService,
                installedVersions.TryGetValue(asset.Id, out var installedVersion) ? installedVersion : null,
                availableVersions.TryGetValue(asset.Id, out var availableVersion) ? availableVersion : null))
            .OrderByDescending(info => info.UpdateStatus)
            .ThenBy(info => info.Name)
            .Select(info => new UpdateMenuItem(dialogService, info));

        SetItems(menuItems, null);
        ViewModelFocus();
    }

    /// <summary>
    /// Offline path: lists installed builds only, except "diagnostics", sorted by `Name`, with no
    /// available-version data.
    /// </summary>
    private async Task LoadItemsAsync()
    {
        NLogger.Info("refreshing, check for updates", "System");
        var currentBuilds = await updateService.GetCurrentBuildsAsync();

        var menuItems = currentBuilds
            .Where(asset => !asset.Id.Equals("diagnostics"))
            .Select(ToUpdateInfo)
            .OrderBy(info => info.Name)
            .Select(ToMenuItem);

        SetItems(menuItems, null);
        ViewModelFocus();
    }

    private UpdateInfo ToUpdateInfo(IVersionableAsset asset)
    {
        return BuildExtensions.ToAssetInfo(asset, updateService);
    }

    private UpdateMenuItem ToMenuItem(UpdateInfo info)
    {
        return new UpdateMenuItem(dialogService, info);
    }
}
