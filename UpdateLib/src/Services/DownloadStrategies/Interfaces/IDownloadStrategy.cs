using UpdateLib.Models.Builds;
using UpdateLib.Models.Enums;

namespace UpdateLib.Services.DownloadStrategies.Interfaces
{
    /// <summary>
    /// How one kind of asset is downloaded and installed.
    /// </summary>
    public interface IDownloadStrategy
    {
        /// <summary>
        /// Downloads the asset into the updates folder, reporting Download 0-100, and returns the file.
        /// </summary>
        Task<string> DownloadAsync(IVersionableAsset asset, Action<IVersionableAsset, ProgressSteps, double> progress, CancellationToken cancellationToken = default);

        /// <summary>
        /// Installs the downloaded file, reporting Install, and records the asset as installed.
        /// </summary>
        Task<bool> InstallAsync(IVersionableAsset asset, string path, Action<IVersionableAsset, ProgressSteps, double> progress, CancellationToken cancellationToken = default);
    }
}
