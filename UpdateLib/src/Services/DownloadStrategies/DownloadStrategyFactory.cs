using UpdateLib.Models.Builds;
using UpdateLib.Services.DownloadStrategies.Interfaces;

namespace UpdateLib.Services.DownloadStrategies
{
    /// <summary>
    /// One strategy serves every kind of asset: it picks the install by the asset and its file.
    /// </summary>
    internal sealed class DownloadStrategyFactory : IDownloadStrategyFactory
    {
        private readonly AssetDownloadStrategy _strategy;

        public DownloadStrategyFactory(AssetDownloadStrategy strategy)
        {
            _strategy = strategy;
        }

        public IDownloadStrategy GetDownloadStrategy(IVersionableAsset asset) => _strategy;
    }
}
