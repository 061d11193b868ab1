using System.Threading.Tasks;

public interface IContentLoader
{
    Task<AuthSession> LoadProviderContentAsync(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.ContentProvider provider);

    /// <summary>
    /// Same as LoadProviderContentAsync, with an extra string key.
    /// </summary>
    Task<AuthSession> LoadProviderContentWithKeyAsync(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.ContentProvider provider, string key);

    AuthenticationTokens? GetAuthenticationTokens(string providerId);
}
