using System;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Wrappers
{
    /// <summary>
    /// Abstraction of Dolphin bookshelf wrapper.
    /// </summary>
    public interface IDolphinBookshelfWrapper
    {

        /// <summary>
        /// Gets a message from the wrapper as a CliMessage. It takes no handle, issue id or
        /// provider id, so the call does not choose which book, issue or provider the message
        /// belongs to.
        /// </summary>
        CliMessage GetMessage();

        /// <summary>
        /// If a downloading process is active, interrupt the download immediately.
        /// </summary>
        void AbortDownload();

        /// <summary>
        /// Delete a book from the local storage.
        /// </summary>
        /// <param name="bookHandleId">Id of the local Book to delete.</param>
        void DeleteBook(uint bookHandleId);

        /// <summary>
        /// Deletes an issue from the local storage.
        /// </summary>
        /// <param name="issueId">Issue id that will be deleted.</param>
        /// <param name="edition">Issue edition.</param>
        /// <param name="magazineHandleId">Magazine Handle Id.</param>
        void DeleteIssue(string issueId, string edition, uint magazineHandleId);

        /// <summary>
        /// Downloads a book from cloud to local storage.
        /// </summary>
        /// <param name="bookHandleId">Book handle id that was gotten from the Bookshelf Content Manager.</param>
        void Download(uint bookHandleId, string contentType);

        /// <summary>
        /// Downloads an issue from cloud to local storage.
        /// </summary>
        /// <param name="magazineHandleId">Magazine Handle Id.</param>
        void DownloadIssue(uint magazineHandleId);

        /// <summary>
        /// Gets all magazines from a content provider.
        /// </summary>
        /// <param name="providerId">The Content Provider ID that will provide the magazines.</param>
        /// <param name="categoryFilter">Filter used to match a magazine category.</param>
        List<CliMagazine> GetAllMagazines(string providerId, string categoryFilter);

        /// <summary>
        /// Gets information about the specified <see cref="CliBook"/>.
        /// </summary>
        /// <param name="bookHandleId">Book Handle Id that it will get information from.</param>
        /// <param name="isUsingCache">Indicates if the book will be loaded from the cache, otherwise loads directly from the content provider.</param>
        void GetBookInfo(uint bookHandleId, bool isUsingCache);

        /// <summary>
        /// Gets the information result about the specified <see cref="CliBook"/>
        /// </summary>
        CliBook GetBookInfoResult();

        /// <summary>
        /// Gets all books from the selected content providers.
        /// </summary>
        List<CliBook> GetBooks();

        /// <summary>
        /// Gets all books from the selected content providers.
        /// </summary>
        List<CliBook> GetBookSearchList();

        /// <summary>
        /// Get all Content Providers that provide access to content or functionality based on Books.
        /// </summary>
        List<CliContentProvider> GetBooksProviders();

        /// <summary>
        /// Gets information about the specified <see cref="CliIssue"/>.
        /// </summary>
        /// <param name="issueId">Issue id that it will get information from.</param>
        /// <param name="edition">Issue edition.</param>
        /// <param name="magazineHandleId">Magazine handle id refers to an magazine instance within the Bookshelf Content Manager.</param>
        void GetIssueInfo(string issueId, string edition, uint magazineHandleId);

        /// <summary>
        /// Gets the information result about the specified <see cref="CliIssue"/>
        /// </summary>
        CliIssue GetIssueInfoResult();
        /// <summary>
        /// Gets all content providers that the user is logged into.
        /// </summary>
        List<CliContentProvider> GetLoggedInProviders();

        /// <summary>
        /// Gets all content providers that provide access to content and functionality based on Magazines.
        /// </summary>
        List<CliContentProvider> GetMagazinesProviders();

        /// <summary>
        /// Gets the updated categories from a content provider.
        /// </summary>
        /// <param name="providerId">The content provider Id that will provide the updated categories.</param>
        /// <param name="dynamicMenuId">The dynamic menu Id that will be used to get the updated categories.</param>
        void GetUpdatedCategories(string providerId, string dynamicMenuId);

        /// <summary>
        /// Gets the updated categories result from a content provider.
        /// </summary>
        List<CliCategory> GetUpdatedCategoriesResult();

        /// <summary>
        /// Gets all magazines from the specified content providers.
        /// </summary>
        List<CliMagazine> GetMagazinesResult();

        /// <summary>
        /// Gets all subscribed magazines from content providers.
        /// </summary>
        List<CliMagazine> GetSubscribedMagazines();

        /// <summary>
        /// Initializes the bookshelf, adding content providers and logging in to the cached ones.
        /// </summary>
        void InitializeBookshelf();

        /// <summary>
        /// Loads books from the local storage.
        /// </summary>
        void LoadLocalBooks();

        /// <summary>
        /// Login into a content provider, refreshing the list of books.
        /// </summary>
        /// <param name="providerId">Provider id.</param>
        /// <param name="unsername">User name.</param>
        /// <param name="password">Password.</param>
        /// <param name="rememberMe">Save login credentials.</param>
        void Login(string providerId, string unsername, string password, bool rememberMe);

        /// <summary>
        /// Login cached into a content provider.
        /// </summary>
        /// <param name="providerId">Provider id that will be logged in, or <see cref="string.Empty"/> for all Content providers.</param>
        void LoginCached(string providerId);

        /// <summary>
        /// Logout from a content provider.
        /// </summary>
        /// <param name="providerId">Provider id.</param>
        void Logout(string providerId);

        /// <summary>
        /// On destroy.
        /// </summary>
        void OnDestroy();

        /// <summary>
        /// Search a book by its title.
        /// </summary>
        /// <param name="providerId">Provider id that it will search.</param>
        /// <param name="categoryFilter">Book category filter.</param>
        /// <param name="search">Search value.</param>
        /// <param name="page">Search page index.</param>
        void Search(string providerId, string categoryFilter, string search, int page);

        /// <summary>
        /// Set actions.
        /// </summary>
        /// <param name="onCallbackInfo">Action to be called when a information is updated.</param>
        /// <param name="onLogMessage">Action to be called when show log information.</param>
        void SetBookshelfActions(Action<HwCallbackInfo> onCallbackInfo, Action<HwLogInfo> onLogMessage);
        /// <summary>
        /// Set the action to be called when download updated.
        /// </summary>
        /// <param name="downloadUpdated">Download updated action callback.</param>
        void SetDownloadUpdatedAction(Action<HwDownloadUpdated> downloadUpdated);

        /// <summary>
        /// Register an action for Dynamic Input Callback.<br/>
        /// This is used when the content provider needs a text input from the user.<br/>
        /// For e.g. Play To School that requires a callphone input from the user.
        /// </summary>
        /// <param name="searchEntryAsync">
        /// A function that receives a <see cref="String"/> value as a parameter.
        /// This function should implement how the UI should request a new <see cref="String"/> dynamic input from the user.
        /// </param>
        void RegisterDynamicInputCallback(Func<Task<string>> searchEntryAsync);

        /// <summary>
        /// Unregisters the Dynamic Input Callback registered.
        /// </summary>
        void UnregisterDynamicInputCallback();

        /// <summary>
        /// Subscribes to a magazine.
        /// </summary>
        /// <param name="magazineHandlerId">Magazine handler Id that will be subscribed.</param>
        /// <returns>True if the magazine was subscribed.</returns>
        bool Subscribe(uint magazineHandlerId);

        /// <summary>
        /// Unsubscribes from a magazine.
        /// </summary>
        /// <param name="magazineHandlerId">Magazine handler Id that will be unsubscribed.</param>
        /// <returns>True if the magazine was unsubscribed.</returns>
        bool Unsubscribe(uint magazineHandlerId);

        /// <summary>
        /// General purpose method to do a several actions on a book.<br/>
        /// The actions currently supported are:<br/>
        /// - <see cref="BookActionType.DELETE"/><br/>
        /// - <see cref="BookActionType.STOP_DOWNLOAD"/><br/>
        /// - <see cref="BookActionType.START_DOWNLOAD"/>
        /// </summary>
        void DoBookAction(BookActionType bookActionType, int handleId );

        /// <summary>
        /// Returns the Actions result
        /// </summary>
        CliBookActionResult GetBookActionResult();

        /// <summary>
        /// Set the action to be called when import updated.
        /// </summary>
        /// <param name="importUpdated">Import updated action callback.</param>
        void SetImportUpdatedAction(Action<HwImportUpdated> importUpdated);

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
        void ImportBook(string filePath);

        /// <summary>
        /// Aborts the current import operation.
        /// </summary>
        void AbortImport();
    }

}
