using CommonLib.Models.Updates.Enums;
using CommonLib.Utils;
using Microsoft.Extensions.DependencyInjection;
using UpdateLib.Constants;
using UpdateLib.Extensions;
using UpdateLib.Models.Acapela;
using UpdateLib.Models.Builds;
using UpdateLib.Models.Enums;
using UpdateLib.Services;
using UpdateLib.Services.Appcast.Interfaces;
using UpdateLib.Services.Assets.Acapela.Interfaces;
using UpdateLib.Services.Assets.ScreenReader.Interfaces;
using UpdateLib.Services.DownloadStrategies.Interfaces;
using UpdateLib.Services.Interfaces;

namespace Program.Tests.UpdateLib;

[Collection(nameof(UpdateFeed))]
public class UpdateServiceTests
{
    private static readonly DelegateCommand NoStatus = new(_ => { });

    [Fact]
    public void EachServiceTheControlCenterInjectsResolves()
    {
        using var feed = new UpdateFeed(serving: false);
        foreach (var type in new[] { typeof(IUpdateService), typeof(IUpdateSettingsService), typeof(INetworkingService), typeof(ITelteVexPreferencesService),
            typeof(IDeviceModelProvider), typeof(IRedirectionService), typeof(IAcapelaAssetService), typeof(IAcapelaAddonService), typeof(IScreenReaderService),
            typeof(IDownloadStrategyFactory) })
        {
            Assert.NotNull(feed.Services.GetRequiredService(type));
        }
        Assert.Same(feed.Services.GetRequiredService<IAcapelaAssetService>(), feed.Services.GetRequiredService<IAcapelaAddonService>());
    }

    [Fact]
    public async Task ANewerBuildIsAnUpdateAndAnEqualOneIsNot()
    {
        using var feed = new UpdateFeed();
        feed.Install("""[{"type":"msi","id":"controlcenter","version":"1.0.0.0"},{"type":"firmware","id":"firmware","version":"1.3.0.0"}]""");
        var service = feed.Services.GetRequiredService<IUpdateService>();
        bool? controlCenterUpdate = null;
        service.ControlCenterUpdateEvent += value => controlCenterUpdate = value;

        var updates = (await service.CheckForUpdatesAsync(false)).ToList();

        var update = Assert.Single(updates);
        Assert.Equal(("controlcenter", new Version(2, 0, 0, 0), "Control center"), (update.Id, update.Version, update.GetDisplayName()));
        Assert.True(controlCenterUpdate);
        Assert.Equal(["controlcenter", "firmware"], (await service.GetCurrentBuildsAsync()).Select(asset => asset.Id));
        Assert.Equal(File.ReadAllText(Path.Combine(UpdateFeed.Folder, "ControlCenter.txt")), File.ReadAllText(service.GetReleaseNotes("controlcenter")));
        Assert.Null(service.GetReleaseNotes("firmware"));
    }

    [Fact]
    public async Task DownloadReportsProgressThenInstallsThroughMsiexecOrIntoTheVoicesFolder()
    {
        using var feed = new UpdateFeed();
        var service = feed.Services.GetRequiredService<IUpdateService>();
        var assets = (await service.GetAvailableAppcastAssetsAsync()).Where(asset => asset is FirmwareBuild or Voice).ToList();
        var steps = new List<(string, ProgressSteps, double)>();
        bool monitorStarted = false;

        await service.DownloadAndInstallAsync(assets, (asset, step, progress) => steps.Add((asset.Id, step, progress)), () => { }, NoStatus,
            CancellationToken.None, () => { monitorStarted = true; return Task.CompletedTask; }, false, false);

        Assert.True(monitorStarted);
        Assert.Equal([("firmware", ProgressSteps.Download, 0), ("firmware", ProgressSteps.Download, 100), ("firmware", ProgressSteps.Install, 0), ("firmware", ProgressSteps.Install, 100),
            ("voice-alice", ProgressSteps.Download, 0), ("voice-alice", ProgressSteps.Download, 100), ("voice-alice", ProgressSteps.Install, 0), ("voice-alice", ProgressSteps.Install, 100)],
            steps.Where(step => step.Item3 is 0 or 100));
        string package = Path.Combine(UpdateConstants.TempUpdatesDir, "firmware-1.3.0.0.msi");
        Assert.Equal(File.ReadAllBytes(Path.Combine(UpdateFeed.Folder, "Firmware.msi")), File.ReadAllBytes(package));
        Assert.Equal($"msiexec.exe /i \"{package}\" /qn", Assert.Single(feed.Installers.Started));
        Assert.False(service.IsUpdating);
        Assert.Equal(["firmware", "voice-alice"], (await service.GetCurrentBuildsAsync()).Select(asset => asset.Id));

        var voices = feed.Services.GetRequiredService<IAcapelaAssetService>();
        var installed = Assert.Single(voices.GetInstalledVoices());
        Assert.Equal("Alice", installed.Name);
        Assert.True(File.Exists(Path.Combine(installed.Folder, "Alice.voice")));
        Assert.True(voices.RemoveVoice(installed));
        Assert.Empty(voices.GetInstalledVoices());
        Assert.Equal(["firmware"], (await service.GetCurrentBuildsAsync()).Select(asset => asset.Id));
    }

    [Fact]
    public async Task ACancelStopsTheRunAndInstallsNothing()
    {
        using var feed = new UpdateFeed();
        var service = feed.Services.GetRequiredService<IUpdateService>();
        var assets = (await service.GetAvailableAppcastAssetsAsync()).Where(asset => asset is FirmwareBuild or Voice).ToList();
        using var cancel = new CancellationTokenSource();
        var steps = new List<(string, ProgressSteps)>();

        await service.DownloadAndInstallAsync(assets, (asset, step, progress) => { steps.Add((asset.Id, step)); cancel.Cancel(); }, () => { }, NoStatus,
            cancel.Token, null, false, false);

        Assert.Equal([("firmware", ProgressSteps.Download), ("firmware", ProgressSteps.Cancel)], steps);
        Assert.Empty(feed.Installers.Started);
        Assert.Empty(await service.GetCurrentBuildsAsync());
    }

    [Fact]
    public async Task VoicesComeByLanguageFromTheAppcast()
    {
        using var feed = new UpdateFeed();
        var voices = feed.Services.GetRequiredService<IAcapelaAssetService>();

        var language = Assert.Single(await voices.GetSupportedLanguagesAsync());
        Assert.Equal("fr-FR", language.CultureInfo.Name);
        var voice = Assert.Single(language.Voices);
        Assert.Equal("Alice", voice.ToReadableString().DisplayString);
        // Addresses in the appcast are relative to it.
        Uri appcast = new(global::UpdateLib.Properties.Settings.Default.AppcastUrl);
        Assert.Equal(new Uri(appcast, "Alice.wav").ToString(), voice.SampleUrl);
        Assert.Equal(new Uri(appcast, "ControlCenter.msi").ToString(), (await feed.Services.GetRequiredService<IRedirectionService>().GetRedirectAsync()).Url);
        Assert.True(await voices.IsAcapelaUpToDateAsync());
    }

    [Fact]
    public async Task WithNoFeedThereAreNoUpdatesAndNoVoices()
    {
        using var feed = new UpdateFeed(serving: false);
        feed.Install("""[{"type":"msi","id":"controlcenter","version":"1.0.0.0"}]""");

        Assert.Empty(await feed.Services.GetRequiredService<IUpdateService>().CheckForUpdatesAsync(false));
        Assert.Empty(await feed.Services.GetRequiredService<IAcapelaAssetService>().GetSupportedLanguagesAsync());
        Assert.Null(await feed.Services.GetRequiredService<IRedirectionService>().GetRedirectAsync());
    }

    [Fact]
    public void EachStepHasItsTextAndMonitorState()
    {
        Assert.Equal([UpdateMonitorState.Downloading, UpdateMonitorState.Installing, UpdateMonitorState.Processing],
            Enum.GetValues<ProgressSteps>().Select(step => step.ToUpdateMonitorState()));
        Assert.Equal(["Downloading", "Installing", "Cancelling"], Enum.GetValues<ProgressSteps>().Select(step => step.ToResource()));
    }

    [Fact]
    public void AnAddInsKeyIsUnderItsOfficeProgram() =>
        Assert.Equal(@"Software\Microsoft\Office\Word\Addins\brailleaddin", UpdateConstants.GetAddInRegistryKey(UpdateConstants.Word,
            global::UpdateLib.Services.Assets.Utils.AssetMapper.GetAssetInvariantName("BrailleAddIn")));
}
