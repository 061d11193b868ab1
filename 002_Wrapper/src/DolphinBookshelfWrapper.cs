/*
 * Adapts one native bookshelf core object to the IDolphinBookshelfWrapper interface, forwarding
 * almost every call to it unchanged. Many operations are split into a void request and a separate
 * result getter that reads what the core stored, so callers must run the request first:
 * GetBookInfo before GetBookInfoResult, GetIssueInfo before GetIssueInfoResult,
 * GetUpdatedCategories before GetUpdatedCategoriesResult. GetAllMagazines and
 * GetSubscribedMagazines run both steps themselves. Dynamic input requests from the core pass
 * through a static delegate on BookshelfCoreWrapper to a dialog callback held by this instance.
 */
using DolphinNative;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Wrappers;

internal sealed class DolphinBookshelfWrapper : IDolphinBookshelfWrapper
{
    /// <summary>
    /// Dialog supplier set by RegisterDynamicInputCallback; HandleDynamicInputAsync awaits it
    /// whenever the core asks for input.
    /// </summary>
    private Func<Task<string>>? dynamicDialogCallback;
    /// <summary>
    /// Every member forwards to this one core instance, so request calls and their result getters
    /// share its stored state.
    /// </summary>
    private readonly BookshelfCoreWrapper bookshelfWrapper = new BookshelfCoreWrapper();

    public void InitializeBookshelf()
    {
        // Throws InvalidOperationException instead of initializing the core when the SDK reports
        // it is not valid, so the SDK name and credentials are only passed once that check
        // succeeds.
        if (!DolphinSdk.IsValid())
        {
            throw new InvalidOperationException("DolphinAI is not ready");
        }

        bookshelfWrapper.initializeBookshelf(DolphinSdk.Name, DolphinSdk.Username, DolphinSdk.Password);
    }

    public CliMessage GetMessage() => bookshelfWrapper.getMessage();

    public void AbortDownload() => bookshelfWrapper.abortDownload();

    public void Download(uint bookHandleId, string contentType) => bookshelfWrapper.download(bookHandleId, contentType);

    public void DownloadIssue(uint magazineHandleId) => bookshelfWrapper.downloadIssue(magazineHandleId);

    public List<CliMagazine> GetAllMagazines(string providerId, string categoryFilter)
    {
        // getAllMagazines fills the stored magazine result that getMagazinesResult reads next, so
        // these two calls must stay in this order.
        bookshelfWrapper.getAllMagazines(providerId, categoryFilter);

        return bookshelfWrapper.getMagazinesResult();
    }

    public void GetBookInfo(uint bookId, bool isLocal) => bookshelfWrapper.getBookInfo(bookId, isLocal);

    public CliBook GetBookInfoResult() => bookshelfWrapper.getBookInfoResult();

    public List<CliBook> GetBooks() => bookshelfWrapper.getBooks();

    public List<CliBook> GetBookSearchList() => bookshelfWrapper.getBookSearchList();

    public List<CliContentProvider> GetBooksProviders() => bookshelfWrapper.getBooksProviders();

    public void GetIssueInfo(string issueId, string edition, uint magazineHandleId) => bookshelfWrapper.getIssueInfo(issueId, edition, magazineHandleId);

    /// <summary>
    /// Returns the issue stored by the last GetIssueInfo call.
    /// </summary>
    public CliIssue GetIssueInfoResult() => bookshelfWrapper.getIssueInfoResult();

    public List<CliContentProvider> GetLoggedInProviders() => bookshelfWrapper.getLoggedInProviders();

    public List<CliMagazine> GetMagazinesResult() => bookshelfWrapper.getMagazinesResult();

    public List<CliContentProvider> GetMagazinesProviders() => bookshelfWrapper.getMagazinesProviders();

    public void GetUpdatedCategories(string providerId, string dynamicMenuId) => bookshelfWrapper.getUpdatedCategories(providerId, dynamicMenuId);

    public List<CliCategory> GetUpdatedCategoriesResult() => bookshelfWrapper.getUpdatedCategoriesResult();

    public List<CliMagazine> GetSubscribedMagazines()
    {
        // Uses the same stored magazine result as GetAllMagazines, so GetMagazinesResult returns
        // whichever of the two requests ran last.
        bookshelfWrapper.getSubscribedMagazines();

        return bookshelfWrapper.getMagazinesResult();
    }

    public void DeleteIssue(string issueId, string edition, uint magazineHandleId) => bookshelfWrapper.deleteIssue(issueId, edition, magazineHandleId);

    public void LoadLocalBooks() => bookshelfWrapper.loadLocalBooks();

    public void Login(string providerId, string username, string password, bool cacheData) => bookshelfWrapper.login(providerId, username, password, cacheData);

    public void LoginCached(string providerId) => bookshelfWrapper.loginCached(providerId);

    public void Logout(string providerId) => bookshelfWrapper.logout(providerId);

    public void OnDestroy() => bookshelfWrapper.onDestroy();

    public void Search(string providerId, string categoryFilter, string searchTerm, int page) => bookshelfWrapper.search(providerId, categoryFilter, searchTerm, page);

    public void DeleteBook(uint bookId) => bookshelfWrapper.deleteBook(bookId);

    public void SetBookshelfActions(Action<HwCallbackInfo> callbackFunctionHandling, Action<HwLogInfo> logFunctionHandler) => bookshelfWrapper.setBookshelfActions(callbackFunctionHandling, logFunctionHandler);

    public void SetDownloadUpdatedAction(Action<HwDownloadUpdated> downloadUpdatedAction) => bookshelfWrapper.setDownloadUpdatedAction(downloadUpdatedAction);

    public void RegisterDynamicInputCallback(Func<Task<string>> dynamicDialogCallback)
    {
        // The instance field is set before the static delegate, so the callback is already in
        // place by the time the core can invoke HandleDynamicInputAsync.
        this.dynamicDialogCallback = dynamicDialogCallback;
        // The delegate field is static and shared by every BookshelfCoreWrapper, so registering
        // from another wrapper instance replaces this one.
        BookshelfCoreWrapper.dynamicInputCallback = new DynamicInputCallbackDelegate(HandleDynamicInputAsync);
    }

    /// <summary>
    /// Clears only the static delegate; the stored dialog callback stays until
    /// RegisterDynamicInputCallback replaces it.
    /// </summary>
    public void UnregisterDynamicInputCallback() => BookshelfCoreWrapper.dynamicInputCallback = null;

    /// <summary>
    /// The message argument is not read; the result is null when no dialog callback is registered,
    /// otherwise whatever string the callback's task produces.
    /// </summary>
    public async Task<string> HandleDynamicInputAsync(CliMessage message)
    {
        string result = null;

        if (dynamicDialogCallback is not null)
        {
            result = await dynamicDialogCallback();
        }

        return result;
    }

    public bool Subscribe(uint magazineHandleId) => bookshelfWrapper.subscribe(magazineHandleId);

    public bool Unsubscribe(uint magazineHandleId) => bookshelfWrapper.unsubscribe(magazineHandleId);

    /// <summary>
    /// The enum is cast to int because the core takes the action as a raw integer.
    /// </summary>
    public void DoBookAction(BookActionType bookAction, int bookId) => bookshelfWrapper.doBookAction((int)bookAction, bookId);

    public CliBookActionResult GetBookActionResult() => bookshelfWrapper.getBookActionResult();

    public void SetImportUpdatedAction(Action<HwImportUpdated> importUpdatedAction) => bookshelfWrapper.setImportUpdatedAction(importUpdatedAction);

    public bool IsValidBook(string filePath) => bookshelfWrapper.isValidBook(filePath);

    public void ImportBook(string filePath) => bookshelfWrapper.importBook(filePath);

    public void AbortImport() => bookshelfWrapper.abortImport();
}
