namespace UpdateLib.Services.Interfaces
{
    public interface INetworkingService
    {
        bool IsConnectedToInternet();

        /// <summary>
        /// False on a metered connection, where downloads ask first.
        /// </summary>
        bool IsConnectionUnrestricted();
    }
}
