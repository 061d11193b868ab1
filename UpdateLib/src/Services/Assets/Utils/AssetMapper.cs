namespace UpdateLib.Services.Assets.Utils
{
    public static class AssetMapper
    {
        /// <summary>
        /// The name an asset is registered under, whatever the case of the manifest's asset name.
        /// </summary>
        public static string GetAssetInvariantName(string assetName) => assetName.Trim().ToLowerInvariant();
    }
}
