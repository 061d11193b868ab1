namespace CommonLib.Models.PipeMessages.Nvda
{
    public enum NvdaErrors
    {
        /// <summary>
        /// NvdaSuccess is zero, so an uninitialized value reads as success.
        /// </summary>
        NvdaSuccess,
        NvdaFailure,
        NvdaAddonBundle,
        NvdaAddonMinVersion,
        NvdaAddonAPIVersion,
        NvdaAddonInstall,
        NvdaInstallAlreadyRunning,
        NvdaInstallFailed
    }
}
