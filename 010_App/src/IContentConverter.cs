using System.Threading.Tasks;

public interface IContentConverter
{
    Task<AuthSession> SignInAsync(BookOpenOptions options);

    /// <summary>
    /// Same as SignInAsync, with the refresh token of an earlier sign-in instead of the login window.
    /// </summary>
    Task<AuthSession> RefreshSignInAsync(BookOpenOptions options, string refreshToken);
}
