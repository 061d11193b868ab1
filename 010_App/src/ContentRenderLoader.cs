using System;
using System.Threading.Tasks;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;

internal sealed class ContentRenderLoader : IContentLoader
{
    private readonly IContentProviderLoader _providerLoader;

    private readonly IContentConverter _contentConverter;

    private readonly IMessageSender _messageSender;

    /// <summary>
    /// Each load overwrites this value and reads it straight away. If the provider lookup fails it
    /// stays null, and the load returns an empty session.
    /// </summary>
    private BookOpenOptions? CurrentOptions { get; set; }

    public ContentRenderLoader(IContentProviderLoader providerLoader, IContentConverter contentConverter, IMessageSender messageSender)
    {
        _providerLoader = providerLoader;
        _contentConverter = contentConverter;
        _messageSender = messageSender;
    }

    public async Task<AuthSession> SignInAsync(ContentProvider provider)
    {
        await LoadRenderInfoAsync(provider);
        if (CurrentOptions == null)
        {
            return AuthSession.CreateEmpty();
        }

        var session = await _contentConverter.SignInAsync(CurrentOptions);
        // Tokens are forwarded only when the session is authenticated and actually carries tokens.
        // Otherwise the session is returned without sending anything.
        if (session.GetState() == ContentState.Authenticated && session.Tokens != null)
        {
            _messageSender.SendMessage(CurrentOptions.Id, session.Tokens);
        }
        return session;
    }

    public async Task<AuthSession> RefreshSignInAsync(ContentProvider provider, string refreshToken)
    {
        await LoadRenderInfoAsync(provider);
        if (CurrentOptions == null)
        {
            return AuthSession.CreateEmpty();
        }

        // Same flow as the other overload, except the refresh token is passed to the converter along
        // with the options.
        var session = await _contentConverter.RefreshSignInAsync(CurrentOptions, refreshToken);
        if (session.GetState() == ContentState.Authenticated && session.Tokens != null)
        {
            _messageSender.SendMessage(CurrentOptions.Id, session.Tokens);
        }
        return session;
    }

    private async Task LoadRenderInfoAsync(ContentProvider provider)
    {
        CurrentOptions = await _providerLoader.LoadContentAsync(provider);
    }

    /// <summary>
    /// The tokens the last sign-in to this provider saved, or null when it saved none.
    /// </summary>
    public AuthenticationTokens? GetAuthenticationTokens(string providerId)
    {
        ProviderCredential? credential = Task.Run(() => LibraryDbContext.ExecuteAsync(database => database.ProviderTokens.FindAsync(providerId).AsTask())).Result;
        return credential == null ? null : new AuthenticationTokens
        {
            AccessToken = credential.AuthToken,
            IdToken = credential.IdToken,
            RefreshToken = credential.RefreshToken,
            ExpirationDateUtc = credential.ExpirationDateUtc,
            RawResponse = credential.RawResponse
        };
    }
}
