/*
 * Contract for the content service. It covers signing in to providers, browsing their categories
 * and books, downloading and deleting books, and keeping favorites among free providers. Download
 * progress, messages and loaded categories are reported through three events rather than through
 * return values. The service is disposable.
 */
using System.Threading.Tasks;

public interface IContentService : System.IDisposable
{
    event System.EventHandler<double> DownloadProgressChanged;
    event System.EventHandler<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Message> MessageReceived;
    event System.EventHandler<System.Collections.Generic.List<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Category>> CategoriesLoaded;

    Task LoginAsync(string providerId, string userName, string password, bool remember);

    Task<ContentState> GetProviderStateAsync(Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.ContentProvider provider);

    System.Collections.Generic.List<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.ContentProvider> GetContentProviders();

    Task<System.Collections.Generic.List<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Category>> GetContent(string providerId, string categoryId);

    Task<System.Collections.Generic.List<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Book>> GetBooksAsync(string providerId, string categoryId, string query, int page);

    /// <summary>
    /// This overload takes a numeric book id with a destination path and flags for overwrite and
    /// for opening after download; the overload below takes an issue id, an edition and a magazine
    /// handle id instead.
    /// </summary>
    Task DownloadBookAsync(uint bookId, string destination, bool overwrite, bool openAfterDownload);

    Task DeleteBookAsync(uint bookId);

    Task DownloadBookAsync(string issueId, string edition, uint magazineHandleId);

    Task<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Book> GetBookInfoAsync(string providerId, uint bookId, bool refresh);

    void AddFreeProviderToFavorites(string providerId);

    bool IsFreeProviderInFavorites(string providerId);

    void Logout(string providerId);

    void RemoveFreeProviderFromFavorites(string providerId);

    /// <summary>
    /// The service gets token strings from this asynchronous callback rather than from a stored
    /// value.
    /// </summary>
    void SetCredentialsCallback(System.Func<Task<string>> tokenProvider);

    void ResetSession();

    Task RefreshToken(string providerId);

    System.Collections.Generic.List<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.ContentProvider> GetProviders();

    System.Collections.Generic.List<Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.ContentProvider> GetLoadedProviders();
}
