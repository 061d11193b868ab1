/*
 * Puts a bookshelf service behind IContentService: most content requests first make sure the
 * provider is signed in, then pass the call on, and download and login exceptions are logged or
 * rethrown as fresh instances. Sign-in takes one of two paths: OAuth2 providers use unexpired
 * tokens, a refresh token, or a full sign-in through the content loader, and the credentials that
 * come back go to the service; other providers use the service's cached login. The constructor
 * subscribes to three service events and re-raises them with this client as sender. Dispose
 * removes those subscriptions, so call it once the client is no longer used.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Exceptions;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using LicensingLib.Services.Interfaces;

#nullable enable
internal sealed partial class BookshelfClient : IContentService, IDisposable
{
    private readonly IDolphinBookshelfService _dolphinBookshelfService;
    private readonly IContentLoader _contentLoader;
    private readonly ILicensingManager _licensingManager;
    private bool disposedValue;
    /// <summary>
    /// Backing delegates for the three public events; the handlers near the end of the class invoke
    /// them when the service raises its own events.
    /// </summary>
    private EventHandler<double>? _onDownloadProgress;
    private EventHandler<Message>? _onShowMessage;
    private EventHandler<List<Category>>? _onCategoryUpdated;

    public BookshelfClient(IDolphinBookshelfService dolphinBookshelfService, IContentLoader contentLoader, ILicensingManager licensingManager)
    {
        _dolphinBookshelfService = dolphinBookshelfService;
        _contentLoader = contentLoader;
        _licensingManager = licensingManager;

        // While these handlers stay attached, the service holds a reference to this client and
        // keeps it reachable, until Dispose detaches them.
        _dolphinBookshelfService.OnDownloadProgress += _dolphinBookshelfService_OnDownloadProgress;
        _dolphinBookshelfService.OnShowMessage += _dolphinBookshelfService_OnShowMessage;
        _dolphinBookshelfService.OnCategoryUpdated += _dolphinBookshelfService_OnCategoryUpdated;
    }

    public void Dispose()
    {
        // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// If providerName matches no book provider, the private LoginAsync returns without signing in
    /// and the info request is still sent.
    /// </summary>
    public async Task<Book> GetBookInfoAsync(string providerName, uint bookId, bool includeDetails)
    {
        await LoginAsync(providerName, false);
        return await _dolphinBookshelfService.GetBookInfoAsync(bookId, includeDetails);
    }

    public async Task LoginAsync(string providerId, string userName, string password, bool rememberLogin = true)
    {
#pragma warning disable CS4014
        // Not awaited, so the progress reset to zero may run before, during or after the service
        // login below.
        Task.Run(HideProgressBar);
#pragma warning restore CS4014

        // Only DolphinLoginFailedException is caught and rethrown as a new instance; any other
        // exception reaches the caller unchanged.
        try
        {
            await _dolphinBookshelfService.LoginAsync(providerId, userName, password, rememberLogin);
        }
        catch (DolphinLoginFailedException ex)
        {
            throw new DolphinLoginFailedException();
        }
    }

    /// <summary>
    /// The state from the content loader is returned whether or not it is Authenticated; the
    /// service login runs only for an Authenticated session.
    /// </summary>
    public async Task<ContentState> GetProviderStateAsync(ContentProvider provider)
    {
        try
        {
            AuthSession session = await _contentLoader.SignInAsync(provider);
            if (session.GetState() == ContentState.Authenticated)
                await LoginAsync(provider.Id, session.GetUserName(), session.GetPassword(), true);

            return session.GetState();
        }
        catch (DolphinLoginFailedException)
        {
            throw new DolphinLoginFailedException();
        }
    }

    public async Task<List<Book>> GetBooksAsync(string providerId, string categoryId, string query, int page)
    {
        await LoginAsync(providerId, false);
        return await _dolphinBookshelfService.SearchAsync(providerId, categoryId, query, page);
    }

    /// <summary>
    /// lastUpdate is passed through unchanged, and the service decides which categories count as
    /// updated since then.
    /// </summary>
    public async Task<List<Category>> GetContent(string providerId, string lastUpdate)
    {
        await LoginAsync(providerId, false);
        return await _dolphinBookshelfService.GetUpdatedCategoriesAsync(providerId, lastUpdate);
    }

    /// <summary>
    /// Unlike the overload below, this one does no sign-in first and relies on a login already
    /// made.
    /// </summary>
    public async Task DownloadBookAsync(string providerId, string issueId, uint issueNumber)
    {
        try
        {
            await _dolphinBookshelfService.DownloadIssueAsync(providerId, issueId, issueNumber);
        }
        catch (DolphinDownloadBookAbortedException ex)
        {
            NLogger.Warn($"Downloading book {providerId} aborted: {ex}");
            throw new DolphinDownloadBookAbortedException();
        }
        catch (DolphinDownloadBookFailedException ex)
        {
            NLogger.Warn($"Downloading book {providerId} failed: {ex}");
            // Of the three rethrows, only this one carries data from the caught exception, its
            // DolphinMessage.
            throw new DolphinDownloadBookFailedException(ex.DolphinMessage);
        }
        catch (DolphinDownloadBookInvalidUrlException ex)
        {
            NLogger.Warn($"Downloading book {providerId} has invalid url: {ex}");
            throw new DolphinDownloadBookInvalidUrlException();
        }
    }

    public async Task DownloadBookAsync(uint bookId, string downloadPath, bool includeDetails, bool overwriteExisting)
    {
        try
        {
            // The book info is fetched before signing in, because ContentProviderId tells which
            // provider to log in to.
            Book book = await _dolphinBookshelfService.GetBookInfoAsync(bookId, includeDetails);

            await LoginAsync(book.ContentProviderId, false);

            await _dolphinBookshelfService.DownloadBookAsync(bookId, downloadPath, includeDetails, overwriteExisting);
        }
        catch (DolphinDownloadBookAbortedException ex)
        {
            NLogger.Warn($"Downloading book {bookId} aborted.");
            throw new DolphinDownloadBookAbortedException();
        }
        catch (DolphinDownloadBookFailedException ex)
        {
            NLogger.Warn($"Downloading book {bookId} failed.");
            throw new DolphinDownloadBookFailedException(ex.DolphinMessage);
        }
        catch (DolphinDownloadBookInvalidUrlException ex)
        {
            NLogger.Warn($"Downloading book {bookId} has invalid url.");
            throw new DolphinDownloadBookInvalidUrlException();
        }
    }

    /// <summary>
    /// The provider is looked up only among book providers, so a magazine provider id finds nothing
    /// and returns without any login.
    /// </summary>
    private async Task LoginAsync(string providerName, bool forceLogin = false)
    {
        ContentProvider? provider = GetSelectedProvider(providerName);
        if (provider == null)
            return;

        // The OAuth2 path is always called with cached login allowed.
        if (UsesOAuth2Login(provider))
            await LoginOAuth2Async(provider, true);
        else
            await _dolphinBookshelfService.LoginCachedAsync(providerName);
    }

    private async Task LoginOAuth2Async(ContentProvider provider, bool allowCachedLogin = true)
    {
        try
        {
            AuthenticationTokens? tokens = _contentLoader.GetAuthenticationTokens(provider.Id);
            // Missing tokens become MinValue, so they count as expired and never take the
            // cached-login branch.
            DateTimeOffset expiry = tokens?.GetExpiry() ?? DateTimeOffset.MinValue;

            // Example: a token expiring five minutes from now passes this check, and only the
            // service's cached login runs, with no new sign-in.
            if (expiry > DateTimeOffset.UtcNow)
            {
                // With allowCachedLogin false, an unexpired token makes the method return without
                // any call.
                if (allowCachedLogin)
                    await _dolphinBookshelfService.LoginCachedAsync(provider.Id);
                return;
            }

            // The expiry part always holds here, since the branch above has returned; a refresh is
            // tried only when a non-empty refresh token exists.
            if (expiry <= DateTimeOffset.UtcNow && !string.IsNullOrEmpty(tokens?.GetRefreshToken()))
            {
                // tokens is non-null here, because GetRefreshToken returned a non-empty value.
                AuthSession refreshed = await _contentLoader.RefreshSignInAsync(provider, tokens!.GetRefreshToken());
                // A refresh that does not authenticate falls through to the full sign-in below.
                if (refreshed.GetState() == ContentState.Authenticated)
                {
                    await LoginAsync(provider.Id, refreshed.GetUserName(), refreshed.GetPassword(), true);
                    return;
                }
            }

            AuthSession session = await _contentLoader.SignInAsync(provider);
            // A full sign-in that does not authenticate ends the attempt with a
            // BookshelfException.
            if (session.GetState() != ContentState.Authenticated)
                throw new BookshelfException();

            await LoginAsync(provider.Id, session.GetUserName(), session.GetPassword(), true);
        }
        catch (BookshelfException)
        {
            throw;
        }
        catch (Exception ex)
        {
            NLogger.Warn($"Login to content provider failed: {ex}");
            throw new BookshelfException(ex);
        }
    }

    public event EventHandler<double>? DownloadProgressChanged
    {
        add => _onDownloadProgress += value;
        remove => _onDownloadProgress -= value;
    }

    public event EventHandler<Message>? MessageReceived
    {
        add => _onShowMessage += value;
        remove => _onShowMessage -= value;
    }

    public event EventHandler<List<Category>>? CategoriesLoaded
    {
        add => _onCategoryUpdated += value;
        remove => _onCategoryUpdated -= value;
    }

    /// <summary>
    /// Only book providers; GetProviders adds the magazine providers.
    /// </summary>
    public List<ContentProvider> GetContentProviders() => _dolphinBookshelfService.GetBooksProviders();

    public Task DeleteBookAsync(uint bookId) => _dolphinBookshelfService.DeleteBookAsync(bookId);

    public void AddFreeProviderToFavorites(string providerId) => _dolphinBookshelfService.AddFreeProviderToFavorites(providerId);

    public void RemoveFreeProviderFromFavorites(string providerId) => _dolphinBookshelfService.RemoveFreeProviderFromFavorites(providerId);

    public bool IsFreeProviderInFavorites(string providerId) => _dolphinBookshelfService.IsFreeProviderInFavorites(providerId);

    public void Logout(string providerId) => _dolphinBookshelfService.Logout(providerId);

    /// <summary>
    /// The callback is held by the service until ResetSession unregisters it.
    /// </summary>
    public void SetCredentialsCallback(Func<Task<string>> tokenProvider) => _dolphinBookshelfService.RegisterDynamicInputCallback(tokenProvider);

    /// <summary>
    /// Drops the credentials callback a request set.
    /// </summary>
    public void ResetSession() => _dolphinBookshelfService.UnregisterDynamicInputCallback();

    /// <summary>
    /// Signs in to the provider again, refreshing its tokens where it keeps some.
    /// </summary>
    public Task RefreshToken(string providerId) => LoginAsync(providerId, true);

    /// <summary>
    /// The book and magazine providers.
    /// </summary>
    public List<ContentProvider> GetProviders() => [.. GetContentProviders(), .. _dolphinBookshelfService.GetMagazinesProviders()];

    /// <summary>
    /// The providers signed in to.
    /// </summary>
    public List<ContentProvider> GetLoadedProviders() => _dolphinBookshelfService.GetLoggedInProviders();

    /// <summary>
    /// Handlers are removed only on the first call with disposing true; disposedValue becomes true
    /// even when disposing is false, so a later call removes nothing.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (!disposedValue && disposing)
        {
            _dolphinBookshelfService.OnDownloadProgress -= _dolphinBookshelfService_OnDownloadProgress;
            _dolphinBookshelfService.OnShowMessage -= _dolphinBookshelfService_OnShowMessage;
            _dolphinBookshelfService.OnCategoryUpdated -= _dolphinBookshelfService_OnCategoryUpdated;
        }
        disposedValue = true;
    }

    /// <summary>
    /// Subscribers receive this client as sender rather than the service.
    /// </summary>
    private void _dolphinBookshelfService_OnDownloadProgress(object? sender, double progress) => _onDownloadProgress?.Invoke(this, progress);

    private void _dolphinBookshelfService_OnShowMessage(object? sender, Message message) => _onShowMessage?.Invoke(this, message);

    private void _dolphinBookshelfService_OnCategoryUpdated(object? sender, List<Category> categories) => _onCategoryUpdated?.Invoke(this, categories);

    /// <summary>
    /// A sign-in starts with no download under way, so the progress goes back to zero.
    /// </summary>
    private void HideProgressBar() => _onDownloadProgress?.Invoke(this, 0);

    /// <summary>
    /// Find gives null when no Id matches, and the null-conditional operator also gives null for a
    /// null list; the caller then skips sign-in.
    /// </summary>
    private ContentProvider? GetSelectedProvider(string providerId) => GetContentProviders()?.Find(provider => provider.Id == providerId);

    /// <summary>
    /// Providers that sign in through their own web page (OAuth2) keep tokens of their own.
    /// </summary>
    private static bool UsesOAuth2Login(ContentProvider provider) => Category.IsOAuth2Login(provider.Root?.FirstOrDefault());
}
