using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UpdateLib.Models.Builds;

public interface IAssetUploader : IDisposable
{
    Task UploadAssetsAsync(IEnumerable<IVersionableAsset> assets);
    /// <summary>
    /// Committing is a separate step from uploading, and the uploader must be disposed.
    /// </summary>
    Task CommitAsync();
}
