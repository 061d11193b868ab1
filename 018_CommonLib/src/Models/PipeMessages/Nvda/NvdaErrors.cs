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
        NvdaInstallFailed,
        /// <summary>
        /// The updater reports no error with code 0, the value of NvdaSuccess.
        /// </summary>
        NONE = NvdaSuccess
    }
}
