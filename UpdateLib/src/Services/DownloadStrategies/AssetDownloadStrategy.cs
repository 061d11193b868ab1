using CommonLib.Helpers;
using CommonLib.Services.Processes.Interfaces;
using UpdateLib.Constants;
using UpdateLib.Helpers;
using UpdateLib.Models.Acapela;
using UpdateLib.Models.Builds;
using UpdateLib.Models.Enums;
using UpdateLib.Services.DownloadStrategies.Interfaces;

namespace UpdateLib.Services.DownloadStrategies
{
    /// <summary>
    /// Downloads an asset into the updates folder. A voice is installed by copying its file into
    /// its folder under the voices folder, a Windows Installer package through msiexec, any other
    /// file by opening it; an installed asset is recorded with its version.
    /// </summary>
    internal sealed class AssetDownloadStrategy : IDownloadStrategy
    {
        /// <summary>
        /// msiexec's "succeeded, restart required".
        /// </summary>
        private const int RestartRequiredExitCode = 3010;

        private readonly IProcessService _processService;
        private readonly InstalledAssetStore _store;

        public AssetDownloadStrategy(IProcessService processService, InstalledAssetStore store)
        {
            _processService = processService;
            _store = store;
        }

        public async Task<string> DownloadAsync(IVersionableAsset asset, Action<IVersionableAsset, ProgressSteps, double> progress, CancellationToken cancellationToken = default)
        {
            Build build = (Build)asset;
            string path = Path.Combine(UpdateConstants.TempUpdatesDir, $"{build.Id}-{build.Version}{Path.GetExtension(new Uri(build.Url).AbsolutePath)}");
            await FileDownloadHelper.DownloadFileAsync(build.Url, path, percent => progress(asset, ProgressSteps.Download, percent), cancellationToken);
            return path;
        }

        public async Task<bool> InstallAsync(IVersionableAsset asset, string path, Action<IVersionableAsset, ProgressSteps, double> progress, CancellationToken cancellationToken = default)
        {
            progress(asset, ProgressSteps.Install, 0);
            bool installed = asset is Voice voice ? InstallVoice(voice, path) : await RunInstallerAsync(path, cancellationToken);
            if (installed)
            {
                _store.Record((Build)asset);
                progress(asset, ProgressSteps.Install, 100);
            }
            return installed;
        }

        private static bool InstallVoice(Voice voice, string path)
        {
            string folder = Path.Combine(InstalledAssetStore.VoicesFolder, voice.Name);
            Directory.CreateDirectory(folder);
            File.Copy(path, Path.Combine(folder, Path.GetFileName(new Uri(voice.Url).AbsolutePath)), true);
            return true;
        }

        private async Task<bool> RunInstallerAsync(string path, CancellationToken cancellationToken)
        {
            using IProcessHandle installer = path.EndsWith(".msi", StringComparison.OrdinalIgnoreCase)
                ? ProcessHelper.CreateMsiexecInstallationProcess(path, _processService)
                : _processService.CreateProcess(path);
            installer.Start();
            await installer.WaitForExitAsync(cancellationToken);
            if (installer.ExitCode == RestartRequiredExitCode)
            {
                _store.IsRestartRequired = true;
            }
            return installer.ExitCode is 0 or RestartRequiredExitCode;
        }
    }
}
