/*
 * Runs a background update check every 15 minutes and installs or announces new builds. Each timer
 * tick calls CheckAndInstallUpdatesAsync, which first passes through CanCheckForUpdates and then
 * asks the update service for available assets. When automatic updates are on and the prompt date
 * has passed, assets other than NvdaBuild, NvdaAddOnBuild, FirmwareBuild and Voice are installed
 * silently, and only the remaining ones go on. Those remaining assets are shown in an
 * updates-available dialog on the UI dispatcher unless the next notification date lies ahead. The
 * timer is stopped while that dialog is shown and is released by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using App.Menus;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using UpdateLib.Constants;
using UpdateLib.Models.Acapela;
using UpdateLib.Models.Builds;
using UpdateLib.Models.Builds.Nvda;
using UpdateLib.Models.Enums;
using UpdateLib.Services.Interfaces;
using NLogger = Zaltaria.NLogger.NLogger;

/// <summary>
/// Class to handle automatic check for updates and update.
/// </summary>
internal sealed class UpdateScheduler : IAssetUploader, IDisposable
{
    private readonly IUpdateSettings settings;
    private readonly INetworkingService networkingService;
    private readonly IStartable mainWindowHelper;
    private readonly IUpdateService updateService;
    private readonly IDialogService dialogService;

    private readonly System.Timers.Timer timer;

    private bool disposed;

    /// <summary>
    /// Creates the scheduler and starts the periodic update check.
    /// </summary>
    public UpdateScheduler(
        IUpdateSettings settings,
        INetworkingService networkingService,
        IStartable mainWindowHelper,
        IUpdateService updateService,
        IDialogService dialogService)
    {
        this.settings = settings;
        this.networkingService = networkingService;
        this.mainWindowHelper = mainWindowHelper;
        this.updateService = updateService;
        this.dialogService = dialogService;
        // AutoReset makes Elapsed fire again every 15 minutes until Stop or Dispose. Elapsed is
        // raised on a thread-pool thread here, which is why the dialog is later marshalled through
        // the dispatcher.
        timer = new System.Timers.Timer(TimeSpan.FromMinutes(15)) { AutoReset = true };
        timer.Elapsed += OnTimerElapsed;

        timer.Start();
    }

    /// <summary>
    /// As an async void handler, it has no caller that could observe a thrown exception, so every
    /// failure of the check is caught and logged here instead.
    /// </summary>
    private async void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        try
        {
            await CheckAndInstallUpdatesAsync();
        }
        catch (Exception ex)
        {
            NLogger.Error("Exception checking updates", ex, nameof(UpdateScheduler));
        }
    }

    /// <summary>
    /// Method to download and install updates.
    /// </summary>
    public async Task InstallUpdatesAsync(IEnumerable<IVersionableAsset> assets)
    {
        try
        {
            // Only assets outside the four restricted kinds are installed. The restricted assets
            // that come back are not acted on by this method.
            var newBuilds = await InstallUnrestrictedUpdatesAsync(assets);
        }
        catch (Exception e)
        {
            NLogger.Error("Exception downloading and installing updates!", e, nameof(UpdateScheduler));
        }
    }

    /// <inheritdoc />
    public async Task CheckAndInstallUpdatesAsync()
    {
        if (!CanCheckForUpdates())
        {
            return;
        }

        var updatesAvailable = await updateService.CheckForUpdatesAsync(false);
        if (!updatesAvailable.Any())
        {
            NLogger.Info("No updates available.", nameof(UpdateScheduler));
            return;
        }

        BuildExtensions.LogAssetVersions(updatesAvailable);

        // Builds that need no apps closed are installed only when automatic updates are on and the
        // prompt date has passed. The result then holds only the builds that still need running
        // apps closed.
        if (settings.GetAutoUpdatesEnabled()
            && DateTime.Now > settings.GetSettingsService().NextAutoUpdateRunningApplicationPromptDate)
        {
            NLogger.Info($"Running applications automatic update enabled, check if updates are found.", nameof(UpdateScheduler));
            // For example, with one firmware build and one other build available, the other build
            // is installed and updatesAvailable becomes just the firmware build.
            updatesAvailable = await InstallUnrestrictedUpdatesAsync(updatesAvailable);
        }

        // When automatic updates are off, the step above is skipped, so every available asset
        // reaches this point and may be shown in the dialog.
        if (!updatesAvailable.Any() || settings.GetNextUpdateNotificationDate() > DateTime.Now)
        {
            NLogger.Info($"Won't download updates. Update available {updatesAvailable.Any()} next auto update date: {settings.GetNextUpdateNotificationDate()} ", nameof(UpdateScheduler));
            return;
        }

        ShowUpdatesAvailableDialog(updatesAvailable);
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private async Task<IEnumerable<IVersionableAsset>> InstallUnrestrictedUpdatesAsync(IEnumerable<IVersionableAsset> assets)
    {
        // build that should be ignored and not updated in automatic way.
        var buildsNeedToCloseRunningAppBefore = assets.Where(asset => asset is NvdaBuild or NvdaAddOnBuild or FirmwareBuild or Voice);
        var buildsThatShouldBeUpdated = assets.Except(buildsNeedToCloseRunningAppBefore);

        // Only update builds than don't have running apps restrictions
        if (!buildsThatShouldBeUpdated.Any())
        {
            // Returns the restricted assets, which may be an empty sequence, without calling the
            // update service.
            return buildsNeedToCloseRunningAppBefore;
        }

        // Runs with no-op progress and completion callbacks, a command whose CanExecute is always
        // false, and no cancellation.
        await updateService.DownloadAndInstallAsync(
            buildsThatShouldBeUpdated,
            (asset, step, progress) => { },
            () => { },
            new DelegateCommand(parameter => { }, () => false),
            CancellationToken.None,
            null,
            false,
            true);

        return buildsNeedToCloseRunningAppBefore;
    }

    private void ShowUpdatesAvailableDialog(IEnumerable<IVersionableAsset> assets)
    {
        // Dispatcher.Invoke is synchronous, so the timer stays stopped until ShowDialog returns.
        // Restarting it afterwards begins a fresh 15-minute interval.
        timer.Stop();

        DispatcherHelper.Dispatcher.Invoke(() =>
        {
            dialogService.ShowDialog(
                typeof(UpdatesAvailableViewModel),
                ResourceStrings.GetText112(),
                new NavigationParameters { { ConstParameter.Update.Available, assets } },
                SizeToContent.Manual,
                WindowStartupLocation.Manual,
                false,
                true);
        });

        timer.Start();
    }

    /// <summary>
    /// The checks run in order, and the first one that fails logs its reason and returns false.
    /// </summary>
    private bool CanCheckForUpdates()
    {
        if (!networkingService.IsConnectionUnrestricted())
        {
            NLogger.Info("Connection is restricted, do not search for updates.", nameof(UpdateScheduler));
            return false;
        }

        if (mainWindowHelper.IsMainWindowActive())
        {
            NLogger.Info("Any configurator window opened, do not search for updates.", nameof(UpdateScheduler));
            return false;
        }


        if (updateService.IsUpdating)
        {
            NLogger.Info($"Updating is already running, do not search for updates.", nameof(UpdateScheduler));
            return false;
        }

        if (updateService.IsUpdateRunningApplicationDialogOpen)
        {
            NLogger.Info($"Updating is already running, do not search for updates.", nameof(UpdateScheduler));
            return false;
        }

        return true;
    }

    private void Dispose(bool disposing)
    {
        // The flag makes repeated Dispose calls do nothing after the first.
        if (disposed)
        {
            return;
        }

        if (disposing)
        {
            timer.Dispose();
            timer.Elapsed -= OnTimerElapsed;
        }

        disposed = true;
    }
}
