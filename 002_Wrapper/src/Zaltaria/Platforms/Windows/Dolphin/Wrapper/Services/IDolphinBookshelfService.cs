using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Events.Args;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Wrappers;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services
{
    /// <summary>
    /// Service defining Bookshelf API.
    /// </summary>
    public interface IDolphinBookshelfService : IDisposable
    {
        /// <summary>
        /// Occurs when a log message is emitted asynchronously.
        /// </summary>
        event EventHandler<LoggingEventArgs> OnLogging;

        /// <summary>
        /// Occurs when content providers are loaded.<br/>
        /// Note that you might still want to call <see cref="IDolphinBookshelfService.InitializeBookshelfAsync"/> after receiving this event.
        /// </summary>
        event EventHandler OnContentProvidersLoaded;

        /// <summary>
        /// Occurs when the download progress changes.
        /// </summary>
        event EventHandler<double> OnDownloadProgress;

        /// <summary>
        /// Occurs when a message is shown to the user.
        /// </summary>
        event EventHandler<Message> OnShowMessage;

        /// <summary>
        /// Occurs when a bookshelf is updated.
        /// </summary>
        event EventHandler<List<Category>> OnCategoryUpdated;

        #region Action callback register/unregister

        /// <summary>
        /// Register an callback action for Dynamic Input Callback.<br/>
        /// This is used when the content provider needs a text input from the user.<br/>
        /// For e.g. Play To School that requires a callphone input from the user.
        /// </summary>
        /// <param name="searchEntryAsync">
        /// A function that receives a <see cref="string"/> value as a parameter.
        /// This function should implement how the UI should request a new <see cref="string"/> dynamic input from the user.
        /// </param>
        void RegisterDynamicInputCallback(Func<Task<string>> searchEntryAsync);

        /// <summary>
        /// Unregisters the Dynamic Input Callback registered thought the <see cref="IDolphinBookshelfService.RegisterDynamicInputCallback"/> method.
        /// </summary>
        void UnregisterDynamicInputCallback();

        #endregion Action callback register/unregister

        #region Bookshelf Service Functions

        /// <summary>
        /// If a downloading process is active, interrupt the download immediately.
        /// </summary>
        void AbortDownloadBook();

        /// <summary>
        /// Adds a free provider to the list of favorites.
        /// </summary>
        /// <param name="providerId">Provider id.</param>
        void AddFreeProviderToFavorites(string providerId);

        /// <summary>
        /// Delete a book from the local storage.
        /// </summary>
        /// <param name="book">Book that it will be deleted.</param>
        Task DeleteBookAsync(Book book);

        /// <summary>
        /// Delete a book from the local storage.
        /// </summary>
        /// <param name="bookHandleId">Book to be deleted' handleId</param>
        Task DeleteBookAsync(uint bookHandleId);

        /// <summary>
        /// Deletes an issue from the local storage.
        /// </summary>
        /// <param name="issue">Issue to be deleted in json format.</param>
        /// <param name="magazineHandleId">Magazine Handle Id.</param>
        Task DeleteIssueAsync(Issue issue, uint magazineHandleId);

        /// <summary>
        /// Deletes a list of issues from the local storage.
        /// </summary>
        /// <param name="issues">List of issues to delete.</param>
        /// <param name="magazineHandleId">Magazine Handle Id.</param>
        void DeleteIssues(List<Issue> issues, uint magazineHandleId);

        /// <summary>
        /// Downloads a book from cloud or cache to local storage.
        /// </summary>
        /// <param name="book">Book to be downloaded.</param>
        /// <param name="location">Location to be downloaded.</param>
        /// <param name="pingUrl">Ping the download url to check if it is reachable.</param>
        Task DownloadBookAsync(Book book, Location location, bool pingUrl = false);

        /// <summary>
        /// Downloads a book from the cloud or cache into the local storage.
        /// </summary>
        /// <param name="bookHandleId">
        /// Book Handle Id that is going to be downloaded.<br/>
        /// The Book Handle Id is a unique identifier that refers to a book instance within the Bookshelf Content Manager.
        /// </param>
        /// <remarks>This is an asynchronous method.</remarks>
        /// <param name="locationContentType">The prefer content type that should be downloaded.</param>
        /// <param name="isCached">Indicates if the book should be downloaded from the cache.</param>
        /// <param name="pingUrl">Ping the download url to check if it is reachable.</param>
        Task DownloadBookAsync(uint bookHandleId, string locationContentType, bool isCached = false, bool pingUrl = false);

        /// <summary>
        /// Downloads an issue from cloud to local storage.
        /// </summary>
        /// <param name="issueId">Issue id that will be downloaded.</param>
        /// <param name="edition">Edition that will be downloaded.</param>
        /// <param name="magazineHandleId">Magazine Handle Id.</param>
        Task DownloadIssueAsync(string issueId, string edition, uint magazineHandleId);

        /// <summary>
        /// Gets all magazines from a content provider.
        /// </summary>
        /// <param name="providerId">The Content Provider ID that will provide the magazines.</param>
        /// <param name="categoryFilter">Filter used to match a magazine category.</param>
        Task<List<Magazine>> GetAllMagazinesAsync(string providerId, string categoryFilter);

        /// <summary>
        /// Gets information of a book.
        /// </summary>
        /// <param name="bookHandleId">Book Handle Id that it will get information from.</param>
        /// <param name="isUsingCache">Indicates if the book will be loaded from the cache, otherwise loads directly from the content provider.</param>
        Task<Book> GetBookInfoAsync(uint bookHandleId, bool isUsingCache = false);

        /// <summary>
        /// Gets all books from the selected content providers.
        /// </summary>
        Task<List<Book>> GetBooksAsync();

        /// <summary>
        /// Gets all books from the selected content providers.
        /// </summary>
        List<Book> GetBookSearchList();

        /// <summary>
        /// Get all Content Providers that provide access to content or functionality based on Books.
        /// </summary>
        List<ContentProvider> GetBooksProviders();

        /// <summary>
        /// Gets information about the specified <see cref="Issue"/>.
        /// </summary>
        /// <param name="issueId">Issue id that it will get information from.</param>
        /// <param name="edition">Issue edition.</param>
        /// <param name="magazineHandleId">Magazine handle id refers to an magazine instance within the Bookshelf Content Manager.</param>
        Task<Issue> GetIssueInfoAsync(string issueId, string edition, uint magazineHandleId);

        /// <summary>
        /// Gets all content providers that the user is logged into.
        /// </summary>
        List<ContentProvider> GetLoggedInMagazinesProviders();

        /// <summary>
        /// Gets all content providers that the user is logged into.
        /// </summary>
        List<ContentProvider> GetLoggedInProviders();

        /// <summary>
        /// Gets all content providers that provide access to content and functionality based on Magazines.
        /// </summary>
        List<ContentProvider> GetMagazinesProviders();

        /// <summary>
        /// Gets the updated categories from a content provider.
        /// </summary>
        /// <param name="providerId">The content provider Id that will provide the updated categories.</param>
        /// <param name="dynamicMenuId">The dynamic menu Id that will be used to get the updated categories.</param>
        Task<List<Category>> GetUpdatedCategoriesAsync(string providerId, string dynamicMenuId);

        /// <summary>
        /// Gets all subscribed magazines from all Content Providers.
        /// </summary>
        Task<List<Magazine>> GetSubscribedMagazinesAsync();

        /// <summary>
        /// Initializes the bookshelf, adding content providers and logging in to the cached ones.<br/>
        /// Please make sure you subscribe to the <see cref="IDolphinBookshelfService.OnContentProvidersLoaded"/> event before calling this method.
        /// </summary>
        Task InitializeBookshelfAsync();

        /// <summary>
        /// Checks if a free provider is in the list of favorites.
        /// </summary>
        /// <param name="providerId">Provider id.</param>
        bool IsFreeProviderInFavorites(string providerId);

        /// <summary>
        /// Loads books from the local storage.
        /// </summary>
        void LoadLocalBooks();

        /// <summary>
        /// Login into a content provider, refreshing the list of books.<br/>
        /// Contents might require an indefinite amount of time to be updated, thus we advise you to subscribe to the <see cref="OnCategoryUpdated"/> event to be notified on each updated category.
        /// </summary>
        /// <param name="providerId">Provider id.</param>
        /// <param name="username">User name.</param>
        /// <param name="password">Password.</param>
        /// <param name="rememberMe">Save login credentials.</param>
        Task LoginAsync(string providerId, string username, string password, bool rememberMe);

        /// <summary>
        /// Login cached into a content provider.
        /// </summary>
        /// <param name="providerId">Provider id that will be logged in, or <see cref="string.Empty"/> for all Content providers.</param>
        Task LoginCachedAsync(string providerId);

        /// <summary>
        /// Logout from a content provider.
        /// </summary>
        /// <param name="providerId">Provider id.</param>
        void Logout(string providerId);

        /// <summary>
        /// Logout from every logged in content provider.
        /// </summary>
        void LogOutAllContentProviders();

        /// <summary>
        /// Wrapper function that triggers the download updated event.
        /// </summary>
        /// <param name="downloadUpdated">Download updated information.</param>
        void OnDownloadUpdatedAction(HwDownloadUpdated downloadUpdated);

        /// <summary>
        /// Removes a free provider from the list of favorites.
        /// </summary>
        /// <param name="providerId">Provider id.</param>
        void RemoveFreeProviderFromFavorites(string providerId);

        /// <summary>
        /// Search a book by its title.
        /// </summary>
        /// <param name="providerId">Provider id that it will search.</param>
        /// <param name="categoryFilter">Book category filter.</param>
        /// <param name="search">Search value.</param>
        /// <param name="page">Search page index.</param>
        Task<List<Book>> SearchAsync(string providerId, string categoryFilter, string search, int page);

        /// <summary>
        /// Subscribes to a magazine.
        /// </summary>
        /// <param name="magazine">Magazine that will be subscribed.</param>
        /// <returns>True if the magazine was subscribed.</returns>
        bool SubscribeToMagazine(Magazine magazine);

        /// <summary>
        /// Subscribes to a magazine.
        /// </summary>
        /// <param name="magazineHandlerId">Magazine handler Id that will be subscribed.</param>
        /// <returns>True if the magazine was subscribed.</returns>
        bool SubscribeToMagazine(uint magazineHandlerId, string magazineName, bool isSubscribed);

        /// <summary>
        /// Unsubscribes from a magazine.
        /// </summary>
        /// <param name="magazine">Magazine that will be unsubscribed.</param>
        /// <returns>True if the magazine was unsubscribed.</returns>
        bool UnsubscribeToMagazine(Magazine magazine);

        /// <summary>
        /// Unsubscribes from a magazine.
        /// </summary>
        /// <param name="magazineHandlerId">Magazine handler Id that will be unsubscribed.</param>
        /// <returns>True if the magazine was unsubscribed.</returns>
        bool UnsubscribeToMagazine(uint magazineHandlerId, string magazineName, bool isSubscribed);

        /// <summary>
        /// General purpose method to do a several actions on a book.<br/>
        /// The actions currently supported are:<br/>
        /// - <see cref="BookActionType.DELETE"/><br/>
        /// - <see cref="BookActionType.STOP_DOWNLOAD"/><br/>
        /// - <see cref="BookActionType.START_DOWNLOAD"/>
        /// </summary>
        /// <remarks>This is an asynchronous method.</remarks>
        /// <param name="book">Book to do the action on</param>
        /// <returns>Result of the action</returns>
        Task<BookActionResult> DoBookActionAsync(Book book);

        /// <summary>
        /// Checks if a file is a valid book. (Currently, just supports .xe3 format)
        /// </summary>
        /// <param name="filePath">File Path from where to import the book</param>
        /// <returns>True if valid</returns>
        bool IsValidBook(string filePath);

        /// <summary>
        /// Imports a book to the storage from a path pointing to a book.
        /// </summary>
        /// <param name="filePath">File Path from where to import the book</param>
        Task ImportBookAsync(string filePath);

        /// <summary>
        /// Aborts the current import operation.
        /// </summary>
        void AbortImport();

        #endregion Bookshelf Service Functions
    }
}
