using UpdateLib.Models.Builds;

namespace UpdateLib.Services.DownloadStrategies.Interfaces
{
    public interface IDownloadStrategyFactory
    {
        IDownloadStrategy GetDownloadStrategy(IVersionableAsset asset);
    }
}
