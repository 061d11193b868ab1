using System.Collections.Generic;
using System.Threading.Tasks;
using UpdateLib.Models.Builds;

public interface IAssetPublisher
{
    /// <summary>
    /// isDraft and isPrerelease are single flags, so they apply to every asset in one call.
    /// </summary>
    Task PublishAssets(IEnumerable<IVersionableAsset> assets, bool isDraft, bool isPrerelease);
}
