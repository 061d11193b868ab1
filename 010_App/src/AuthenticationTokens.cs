using System;

public sealed class AuthenticationTokens
{
    public string? AccessToken { get; init; }

    public string? IdToken { get; init; }

    public string? RefreshToken { get; init; }

    public DateTimeOffset? ExpirationDateUtc { get; set; }

    public string? RawResponse { get; init; }

    public AuthenticationTokens()
    {
    }

    /// <summary>
    /// A null response gives an object with every field null, the same as the parameterless
    /// constructor.
    /// </summary>
    public AuthenticationTokens(TokenResponse? response)
    {
        AccessToken = response?.AccessToken;
        IdToken = response?.IdToken;
        RefreshToken = response?.RefreshToken;
        ExpirationDateUtc = response?.ExpirationDateUtc;
        RawResponse = response?.RawResponse;
    }

    public string? GetAccessToken() => AccessToken;

    public string? GetAuthToken() => AccessToken;

    /// <summary>
    /// Providers that answer with a cookie give its value as the access token.
    /// </summary>
    public string? GetAccessCookie() => AccessToken;

    public string? GetIdToken() => IdToken;

    public string? GetRefreshToken() => RefreshToken;

    public DateTimeOffset? GetExpirationDateUtc() => ExpirationDateUtc;

    public DateTimeOffset? GetExpiry() => ExpirationDateUtc;

    public string? GetRawResponse() => RawResponse;
}
