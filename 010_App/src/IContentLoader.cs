using System.Threading.Tasks;

public interface IContentLoader
{
    Task<AuthSession> SignInAsync(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.ContentProvider provider);

    /// <summary>
    /// Same as SignInAsync, with the refresh token of an earlier sign-in.
    /// </summary>
    Task<AuthSession> RefreshSignInAsync(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.ContentProvider provider, string refreshToken);

    AuthenticationTokens? GetAuthenticationTokens(string providerId);
}
