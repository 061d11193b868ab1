namespace UpdateLib.Services.Assets.ScreenReader.Interfaces
{
    /// <summary>
    /// The NVDA screen reader, stopped while its voices change.
    /// </summary>
    public interface IScreenReaderService
    {
        bool IsNvdaRunning();

        void StartNvda();

        /// <summary>
        /// True once no NVDA process runs; false when one could not be stopped or the token ran out.
        /// </summary>
        Task<bool> StopNvdaAsync(CancellationToken cancellationToken = default);
    }
}
