/*
 * Codes for the kinds of callback the wrapper handles, in two naming sets: mixed-case members 1–27
 * and upper-case members 28–41.
 */
namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums
{
    public enum CallbackType
    {
        /// <summary>
        /// Numbering starts at 1, so default(CallbackType) is 0, which matches no member.
        /// </summary>
        InitializationComplete = 1,
        ContentProvidersLoaded = 2,
        ContentProvidersLoadFailed = 3,
        LoginOk = 4,
        LoginFailed = 5,
        BookSearchComplete = 6,
        BookInfoComplete = 7,
        BookDownloadUpdated = 8,
        DeleteBookOk = 9,
        DeleteBookFailed = 10,
        SendToDeviceOk = 11,
        SendToDeviceFailed = 12,
        SendToDeviceBookAlreadyExists = 13,
        FileDownloadUpdated = 14,
        EnumHandles = 15,
        HintConnectivityProblems = 16,
        LostOnlineConnection = 17,
        RegainedOnlineConnection = 18,
        ContentProviderReboot = 19,
        CategoryUpdated = 20,
        MagazinesComplete = 21,
        IssueInfoComplete = 22,
        IssueDownloadUpdated = 23,
        ShowMessage = 24,
        BookImportProgressUpdated = 25,
        DebugMessage = 26,
        BookActionComplete = 27,
        /// <summary>
        /// Upper-case members have their own numbers, so LOGIN_SUCCESS (29) never equals LoginOk
        /// (4), nor SHOW_MESSAGE (40) ShowMessage (24), and a switch must list both to treat them
        /// alike.
        /// </summary>
        BOOKSHELF_INITIALIZED = 28,
        LOGIN_SUCCESS = 29,
        LOGIN_FAILED = 30,
        LOGOUT_SUCCESS = 31,
        GET_BOOKS_SUCCESS = 32,
        GET_BOOK_INFO_SUCCESS = 33,
        DO_BOOK_ACTION_SUCCESS = 34,
        DELETE_BOOK_SUCCESS = 35,
        DELETE_BOOK_FAILED = 36,
        GET_UPDATED_CATEGORIES_SUCCESS = 37,
        GET_ALL_MAGAZINES_SUCCESS = 38,
        GET_ISSUE_INFO_SUCCESS = 39,
        SHOW_MESSAGE = 40,
        PROGRESS_UPDATE = 41,
    }
}
