using CommonLib.Utils;
using UpdateLib.Models.Builds;
using UpdateLib.Models.Enums;

namespace UpdateLib.Services.Interfaces
{
    public interface IUpdateService
    {
        /// <summary>
        /// Raised after each check: true when the control center itself has an update.
        /// </summary>
        event Action<bool> ControlCenterUpdateEvent;

        bool IsUpdating { get; }

        bool IsUpdateRunningApplicationDialogOpen { get; }

        bool IsComputerRestartRequired { get; }

        /// <summary>
        /// The installed assets that the appcast offers in a newer version.
        /// </summary>
        Task<IEnumerable<IVersionableAsset>> CheckForUpdatesAsync(bool promptUser);

        Task<IEnumerable<IVersionableAsset>> GetCurrentBuildsAsync();

        Task<IEnumerable<IVersionableAsset>> GetAvailableAppcastAssetsAsync();

        /// <summary>
        /// The path of the asset's downloaded release notes, or null.
        /// </summary>
        string GetReleaseNotes(string id);

        /// <summary>
        /// Downloads and installs each asset in turn. beforeInstall runs once, first; a cancel
        /// stops the run and returns. A failed asset is reported through status and the run goes on.
        /// </summary>
        Task DownloadAndInstallAsync(IEnumerable<IVersionableAsset> assets, Action<IVersionableAsset, ProgressSteps, double> progress, Action onRestart,
            DelegateCommand status, CancellationToken cancellationToken, Func<Task>? beforeInstall, bool forceInstall, bool isAutoUpdate);

        /// <summary>
        /// Deletes the control center installers left from earlier runs.
        /// </summary>
        void CleanControlCenterOlderInstallers();
    }
}
