using UpdateLib.Models.Appcast;

namespace UpdateLib.Services.Appcast.Interfaces
{
    public interface IRedirectionService
    {
        /// <summary>
        /// The appcast's installer redirect, or null when the feed can't be read.
        /// </summary>
        Task<Redirect> GetRedirectAsync();
    }
}
