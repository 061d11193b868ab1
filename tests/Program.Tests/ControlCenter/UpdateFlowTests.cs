using System.Net;
using System.Net.Sockets;
using System.Text;
using App.Menus;
using CommonLib.Helpers;
using CommonLib.Models.Updates.Enums;
using CommonLib.Models.Updates.Payload;
using Microsoft.Extensions.DependencyInjection;
using Program.Tests.UpdateLib;
using UpdateLib.Models.Builds;
using UpdateLib.Services.Interfaces;
using Settings = ControlCenter.Properties.Settings;
using UpdateLibSettings = UpdateLib.Properties.Settings;

namespace Program.Tests.ControlCenter;

/// <summary>
/// The control center's update jobs on UpdateLib over the feed stand-in. The window and dialogs are
/// WPF and stay out; the classes here take them as arguments they don't reach on these paths.
/// </summary>
[Collection(nameof(UpdateFeed))]
public class UpdateFlowTests
{
    [Fact]
    public void AnAssetIsListedWithItsStateAndAnUnknownVersionShowsAsUnknown()
    {
        using var feed = new UpdateFeed(serving: false);
        var service = feed.Services.GetRequiredService<IUpdateService>();
        var asset = new Build { Id = "controlcenter", Description = "Control center", Version = new Version(2, 0, 0, 0) };

        var available = asset.ToAssetInfoWithVersions(service, new Version(1, 0, 0, 0), asset.Version);
        Assert.Equal((UpdateStatus.UpdateAvailable, "1.0.0.0", "2.0.0.0", "Control center"), (available.UpdateStatus, available.CurrentVersion, available.UpdateVersion, available.Name));
        Assert.Equal(App.Menus.ResourceStrings.GetText109() + " (2.0.0.0", available.GetDetailedStatusMessage());

        var upToDate = asset.ToAssetInfoWithVersions(service, asset.Version, null);
        Assert.Equal((UpdateStatus.UpToDate, null), (upToDate.UpdateStatus, upToDate.UpdateVersion));

        Assert.Equal(App.Menus.ResourceStrings.GetUnknown(), asset.ToAssetInfoWithVersions(service, null, null).CurrentVersion);
        Assert.Equal(App.Menus.ResourceStrings.GetUnknown(), asset.ToAssetInfoWithVersions(service, new Version(0, 0, 0, 0), null).CurrentVersion);
        Assert.Equal((UpdateStatus.Unknown, "2.0.0.0", string.Empty), (asset.ToAssetInfo(service).UpdateStatus, asset.ToAssetInfo(service).CurrentVersion, asset.ToAssetInfo(service).GetStatusMessage()));
    }

    [Fact]
    public async Task TheSchedulerInstallsOnlyTheAssetsThatNeedNoProgramClosed()
    {
        using var feed = new UpdateFeed();
        var updateService = feed.Services.GetRequiredService<IUpdateService>();
        var assets = await updateService.GetAvailableAppcastAssetsAsync();
        using var scheduler = new UpdateScheduler(new ControlCenterSettingsStore(feed.Services.GetRequiredService<IUpdateSettingsService>()),
            feed.Services.GetRequiredService<INetworkingService>(), null, updateService, null);

        await scheduler.InstallUpdatesAsync(assets);

        // The control center's package goes through msiexec; the firmware and the voice wait for the dialog.
        Assert.Contains("controlcenter-2.0.0.0.msi", Assert.Single(feed.Installers.Started));
        Assert.Equal(["controlcenter"], (await updateService.GetCurrentBuildsAsync()).Select(asset => asset.Id));
        Assert.True(UpdateLibSettings.Default.ControlCenterUpdateTriggeredByAutoUpdate);
    }

    [Fact]
    public async Task TheMonitorGetsItsPayloadsOnTheLoopbackPortAndReadsThemAs012Does()
    {
        using var monitor = new UdpClient(new IPEndPoint(IPAddress.Loopback, 50505));
        var controller = new UpdateMonitorController(null, null);

        await controller.StartMonitorAsync();
        var started = JsonHelper.SafeDeserialize<UpdateMonitorPayload>(Encoding.UTF8.GetString((await monitor.ReceiveAsync()).Buffer))!;
        Assert.Equal((UpdateMonitorState.Processing, global::UpdateLib.Resources.strings.UpdateCompleted, false), (started.State, started.DownloadMessage, started.CloseMonitoringApp));

        await controller.SetPausedAsync(true);
        var close = JsonHelper.SafeDeserialize<UpdateMonitorPayload>(Encoding.UTF8.GetString((await monitor.ReceiveAsync()).Buffer))!;
        Assert.True(close.CloseMonitoringApp);
    }

    [Fact]
    public void TheSettingsAreUpgradedOnlyOnTheFirstStartAfterAnUpdate()
    {
        using var feed = new UpdateFeed(serving: false);
        var store = new ControlCenterSettingsStore(feed.Services.GetRequiredService<IUpdateSettingsService>());
        string saved = UpdateLibSettings.Default.MicrosoftAccountEmail;

        // An upgrade reloads the settings, so a value not saved yet goes.
        Settings.GetDefaultInstance().IsUpdate = false;
        UpdateLibSettings.Default.MicrosoftAccountEmail = "unsaved@example.invalid";
        store.UpgradeSettingsAfterUpdate();
        Assert.Equal("unsaved@example.invalid", UpdateLibSettings.Default.MicrosoftAccountEmail);

        Settings.GetDefaultInstance().IsUpdate = true;
        store.UpgradeSettingsAfterUpdate();
        Assert.Equal(saved, UpdateLibSettings.Default.MicrosoftAccountEmail);
        Assert.False(Settings.GetDefaultInstance().IsUpdate);
    }
}
