using CommonLib.Utils;
using UpdateLib.Constants;
using UpdateLib.Helpers;
using UpdateLib.Models.Builds;
using UpdateLib.Models.Enums;
using UpdateLib.Resources;
using UpdateLib.Services.DownloadStrategies.Interfaces;
using UpdateLib.Services.Interfaces;
using Zaltaria.NLogger;

namespace UpdateLib.Services
{
    /// <summary>
    /// Compares the installed assets with the appcast and installs what is newer. The control
    /// center's own asset has the id "controlcenter".
    /// </summary>
    internal sealed class UpdateService : IUpdateService
    {
        private const string ControlCenterId = "controlcenter";

        private readonly AppcastReader _appcastReader;
        private readonly InstalledAssetStore _store;
        private readonly IDownloadStrategyFactory _downloadStrategyFactory;
        private readonly Dictionary<string, string> _releaseNotes = new();

        public UpdateService(AppcastReader appcastReader, InstalledAssetStore store, IDownloadStrategyFactory downloadStrategyFactory)
        {
            _appcastReader = appcastReader;
            _store = store;
            _downloadStrategyFactory = downloadStrategyFactory;
        }

        public event Action<bool> ControlCenterUpdateEvent;

        public bool IsUpdating { get; private set; }

        /// <summary>
        /// This library asks nothing of the user, so no dialog of its own is ever open.
        /// </summary>
        public bool IsUpdateRunningApplicationDialogOpen => false;

        public bool IsComputerRestartRequired => _store.IsRestartRequired;

        public async Task<IEnumerable<IVersionableAsset>> CheckForUpdatesAsync(bool promptUser)
        {
            var installed = (await GetCurrentBuildsAsync()).ToDictionary(asset => asset.Id, asset => asset.Version);
            var updates = (await GetAvailableAppcastAssetsAsync())
                .Where(asset => installed.TryGetValue(asset.Id, out var version) && asset.Version > version)
                .ToList();
            ControlCenterUpdateEvent?.Invoke(updates.Any(asset => asset.Id == ControlCenterId));
            return updates;
        }

        public Task<IEnumerable<IVersionableAsset>> GetCurrentBuildsAsync() =>
            Task.FromResult<IEnumerable<IVersionableAsset>>(_store.GetAll());

        /// <summary>
        /// The appcast's assets, none when it can't be read. Their release notes are downloaded
        /// for GetReleaseNotes.
        /// </summary>
        public async Task<IEnumerable<IVersionableAsset>> GetAvailableAppcastAssetsAsync()
        {
            var assets = (await _appcastReader.GetAppcastAsync())?.Assets ?? [];
            foreach (var asset in assets.Where(asset => !string.IsNullOrEmpty(asset.ReleaseNotes)))
            {
                string path = Path.Combine(UpdateConstants.TempUpdatesDir, $"{asset.Id}-{asset.Version}{Path.GetExtension(new Uri(asset.ReleaseNotes).AbsolutePath)}");
                try
                {
                    if (!File.Exists(path))
                    {
                        await FileDownloadHelper.DownloadFileAsync(asset.ReleaseNotes, path);
                    }
                    _releaseNotes[asset.Id] = path;
                }
                catch (Exception ex)
                {
                    NLogger.Warn($"Release notes of {asset.Id} not downloaded: {ex.Message}");
                }
            }
            return assets;
        }

        public string GetReleaseNotes(string id) =>
            _releaseNotes.TryGetValue(id, out var path) && File.Exists(path) ? path : null;

        public async Task DownloadAndInstallAsync(IEnumerable<IVersionableAsset> assets, Action<IVersionableAsset, ProgressSteps, double> progress, Action onRestart,
            DelegateCommand status, CancellationToken cancellationToken, Func<Task>? beforeInstall, bool forceInstall, bool isAutoUpdate)
        {
            IsUpdating = true;
            try
            {
                if (beforeInstall != null)
                {
                    await beforeInstall();
                }
                var installed = _store.GetAll().ToDictionary(asset => asset.Id, asset => asset.Version);
                foreach (var asset in assets)
                {
                    // Without forceInstall, an asset already installed in this version or a newer one is skipped.
                    if (!forceInstall && installed.TryGetValue(asset.Id, out var version) && version >= asset.Version)
                    {
                        continue;
                    }
                    var strategy = _downloadStrategyFactory.GetDownloadStrategy(asset);
                    try
                    {
                        string path = await strategy.DownloadAsync(asset, progress, cancellationToken);
                        if (asset.Id == ControlCenterId)
                        {
                            // Its installer replaces the running program, which restarts.
                            Properties.Settings.Default.ControlCenterUpdateTriggeredByAutoUpdate = isAutoUpdate;
                            Properties.Settings.Default.Save();
                            onRestart();
                        }
                        if (!await strategy.InstallAsync(asset, path, progress, cancellationToken))
                        {
                            status.Execute(string.Format(strings.InstallFailed, asset.GetDisplayName()));
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        progress(asset, ProgressSteps.Cancel, 0);
                        return;
                    }
                    catch (Exception ex)
                    {
                        NLogger.Error($"{asset.Id} {asset.Version} not installed", ex);
                        status.Execute(string.Format(strings.InstallFailed, asset.GetDisplayName()));
                    }
                }
            }
            finally
            {
                IsUpdating = false;
            }
        }

        public void CleanControlCenterOlderInstallers()
        {
            if (!Directory.Exists(UpdateConstants.TempUpdatesDir))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(UpdateConstants.TempUpdatesDir, ControlCenterId + "-*"))
            {
                try
                {
                    File.Delete(file);
                }
                catch (IOException ex)
                {
                    NLogger.Warn($"{file} not deleted: {ex.Message}");
                }
            }
        }
    }
}
