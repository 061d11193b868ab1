using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Forms;

/// <summary>
/// Class to help dealing with the sign-in backend
/// </summary>
internal sealed partial class AuthenticationService(IHttpClientFactory httpFactory) : ApiClientBase(httpFactory), IContentConverter
{
    private WebViewForm? _loginPage;
    private BookOpenOptions? _connector;

    /// <summary>
    /// Gets the login url
    /// </summary>
    public async Task<AuthSession> GetLoginUrl(BookOpenOptions loginDto)
    {
        // These defaults are returned when the dialog is not OK, the response type does not match,
        // or no code comes back.
        AuthenticationTokens? tokens = null;
        ContentState state = ContentState.None;
        string? locationHeader = string.Empty;
        _connector = loginDto;
        _loginPage = CreateLoginWindow(new Uri(loginDto.CodeChallengeURL));
        // Only these two response types read an authorization code from the final URL of the login
        // window.
        if (_loginPage.ShowDialog() == DialogResult.OK &&
            (_connector.GetRequestTokenResponseType() == NavigationState.URL_AND_JSON
            || _connector.GetRequestTokenResponseType() == NavigationState.URL_AND_COOKIE))
        {
            var queryParams =
                System.Web.HttpUtility.ParseQueryString(new Uri(_loginPage.GetUrl()).Query);
            var authorizationCode = queryParams["code"];
            if (authorizationCode is not null)
            {
                //exchange token for book shelf connector
                var token = await CreateLoginWindow(
                    authorizationCode,
                    _connector.GetRequestTokenResponseType() == NavigationState.URL_AND_JSON ||
                    _connector.IsLastRefreshCookieResponse());

                tokens = new AuthenticationTokens(token);
                // This authentication type uses the access cookie as the header value; every other
                // type uses the access token.
                locationHeader = loginDto.AuthenticationType == "[21303863]" ? tokens.GetAccessCookie() : tokens.GetAccessToken();
                state = string.IsNullOrEmpty(locationHeader) ? ContentState.Failed : ContentState.Succeeded;
            }
        }

        if (_loginPage is not null)
        {
            // The window is unhooked and released on every path that reaches here, whether or not
            // sign-in succeeded.
            _loginPage.Shown -= CreateLoginWindow;
            _loginPage.Dispose();
            _loginPage = null;
        }

        var result = new AuthSession();
        result.Update(locationHeader ?? string.Empty);
        result.Update(state);
        result.Tokens = tokens;
        result.SetProvider(loginDto.ProviderName);
        return result;
    }
}
