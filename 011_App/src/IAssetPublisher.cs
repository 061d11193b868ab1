using System.Collections.Generic;
using System.Threading.Tasks;
using UpdateLib.Models.Builds;

public interface IAssetPublisher
{
    /// <summary>
    /// forceInstall and checkBeforeInstall are single flags, so they apply to every asset in one call.
    /// </summary>
    Task PublishAssets(IEnumerable<IVersionableAsset> assets, bool forceInstall, bool checkBeforeInstall);
}
