using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UpdateLib.Models.Builds;

public interface IAssetUploader : IDisposable
{
    Task InstallUpdatesAsync(IEnumerable<IVersionableAsset> assets);
    /// <summary>
    /// Checks for updates and installs them; the uploader must be disposed.
    /// </summary>
    Task CheckAndInstallUpdatesAsync();
}
