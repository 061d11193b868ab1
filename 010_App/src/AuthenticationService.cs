/*
 * Runs the sign-in flow against a provider, either interactively or from a saved refresh token,
 * and packs the outcome into an AuthSession. SignInAsync opens a modal login window;
 * OnLoginPageShown watches its navigations and closes it with OK once a redirect carries a "code"
 * query value. That code is then posted as a form to the connector's token URL through
 * RequestTokenAsync, the same path RefreshSignInAsync uses with a refresh grant. Both public
 * methods must set _connector first, because the token request reads its TokenURL.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Windows.Forms;

/// <summary>
/// Class to help dealing with the sign-in backend
/// </summary>
internal sealed partial class AuthenticationService(IHttpClientFactory httpFactory) : ApiClientBase(httpFactory), IContentConverter
{
    /// <summary>
    /// The window of the sign-in in progress; SignInAsync disposes it and sets it back to null
    /// before returning.
    /// </summary>
    private WebViewForm? _loginPage;
    /// <summary>
    /// The options of the latest public call, replaced by each one; RequestTokenAsync takes the
    /// token endpoint from here.
    /// </summary>
    private BookOpenOptions? _connector;

    /// <summary>
    /// Gets the login url
    /// </summary>
    public async Task<AuthSession> SignInAsync(BookOpenOptions loginDto)
    {
        // These defaults stand if the dialog is not closed with OK, the response type is neither
        // URL form, or no code is found: the session then has an empty key and state None.
        AuthenticationTokens? tokens = null;
        ContentState state = ContentState.None;
        string? accessKey = string.Empty;
        _connector = loginDto;
        // The window comes back with OnLoginPageShown already subscribed to Shown, so navigation
        // watching starts only once it is visible.
        _loginPage = CreateLoginWindow(new Uri(loginDto.CodeChallengeURL));
        // ShowDialog blocks until the window closes; OK comes from the navigation handler, and
        // closing the window by hand gives another result.
        if (_loginPage.ShowDialog() == DialogResult.OK &&
            (_connector.GetRequestTokenResponseType() == NavigationState.URL_AND_JSON
            || _connector.GetRequestTokenResponseType() == NavigationState.URL_AND_COOKIE))
        {
            // Reads the code from the URL the window ended on, not from the navigation event, so
            // the window must still hold that URL.
            var queryParams =
                System.Web.HttpUtility.ParseQueryString(new Uri(_loginPage.GetUrl()).Query);
            var authorizationCode = queryParams["code"];
            if (authorizationCode is not null)
            {
                //exchange token for book shelf connector
                var token = await ExchangeAuthorizationCodeAsync(
                    authorizationCode,
                    _connector.GetRequestTokenResponseType() == NavigationState.URL_AND_JSON ||
                    _connector.IsLastRefreshCookieResponse());

                tokens = new AuthenticationTokens(token);
                // An AuthenticationType equal to "[21303863]", the same string as
                // MenuOption.Option04's id, takes the access cookie; any other type takes the
                // access token.
                accessKey = loginDto.AuthenticationType == "[21303863]" ? tokens.GetAccessCookie() : tokens.GetAccessToken();
                // A null or empty key marks the sign-in Failed even though a token reply came
                // back.
                state = string.IsNullOrEmpty(accessKey) ? ContentState.Failed : ContentState.Succeeded;
            }
        }

        // The handler is removed and the window disposed whatever the outcome, as long as nothing
        // above has thrown.
        if (_loginPage is not null)
        {
            _loginPage.Shown -= OnLoginPageShown;
            _loginPage.Dispose();
            _loginPage = null;
        }

        var result = new AuthSession();
        result.Update(accessKey ?? string.Empty);
        result.Update(state);
        result.Tokens = tokens;
        result.SetProvider(loginDto.ProviderName);
        return result;
    }

    /// <summary>
    /// Exchanges a saved refresh token for new tokens, with no login window.
    /// </summary>
    public async Task<AuthSession> RefreshSignInAsync(BookOpenOptions loginDto, string refreshToken)
    {
        // Must come before the request, since RequestTokenAsync reads the token URL from
        // _connector.
        _connector = loginDto;
        // A refresh always asks for a JSON reply, unlike the interactive path.
        TokenResponse? token = await RequestTokenAsync(new Dictionary<string, string> { ["grant_type"] = "refresh_token", ["refresh_token"] = refreshToken }, true);
        // The reply can be null; it is passed on as it is.
        AuthenticationTokens tokens = new AuthenticationTokens(token);
        string? key = loginDto.AuthenticationType == "[21303863]" ? tokens.GetAccessCookie() : tokens.GetAccessToken();

        var result = new AuthSession();
        result.Update(key ?? string.Empty);
        result.Update(string.IsNullOrEmpty(key) ? ContentState.Failed : ContentState.Succeeded);
        result.Tokens = tokens;
        result.SetProvider(loginDto.ProviderName);
        return result;
    }

    private WebViewForm CreateLoginWindow(Uri loginUrl)
    {
        WebViewForm loginPage = new WebViewForm(loginUrl, new ItemOptions());
        loginPage.Shown += OnLoginPageShown;
        return loginPage;
    }

    /// <summary>
    /// Once the page shows, each navigation is watched: the window closes with OK when the
    /// provider redirects with the authorization code.
    /// </summary>
    private void OnLoginPageShown(object? sender, EventArgs e)
    {
        // The sender is the window that raised Shown, which CreateLoginWindow has made sure is a
        // WebViewForm.
        WebViewForm loginPage = (WebViewForm)sender!;
        // The lambda is attached each time Shown fires. Setting DialogResult on a window shown
        // with ShowDialog closes it, and that ends the wait in SignInAsync.
        loginPage.NavigationStarting += (_, args) =>
        {
            if (System.Web.HttpUtility.ParseQueryString(new Uri(args.Uri).Query)["code"] is not null)
            {
                loginPage.DialogResult = DialogResult.OK;
            }
        };
    }

    /// <summary>
    /// Exchanges the authorization code for the provider's tokens.
    /// </summary>
    private Task<TokenResponse?> ExchangeAuthorizationCodeAsync(string authorizationCode, bool isJsonResponse)
    {
        return RequestTokenAsync(new Dictionary<string, string> { ["grant_type"] = "authorization_code", ["code"] = authorizationCode }, isJsonResponse);
    }

    /// <summary>
    /// A JSON reply is read by TokenResponseConverter; a failed request gives null.
    /// </summary>
    private async Task<TokenResponse?> RequestTokenAsync(Dictionary<string, string> form, bool isJsonResponse)
    {
        JsonSerializerSettings? settings = isJsonResponse ? new JsonSerializerSettings { Converters = { new TokenResponseConverter() } } : null;
        // The form is sent URL-encoded; _connector must already be set, or dereferencing it
        // throws.
        ReferenceBox<TokenResponse> reply = await PostRawAsync<TokenResponse>(_connector!.TokenURL, new FormUrlEncodedContent(form), null, null!, default, settings);
        return reply.GetValue();
    }
}
