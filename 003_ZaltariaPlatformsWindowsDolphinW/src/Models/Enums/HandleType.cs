/*
 * Names kinds of handle with explicit values 0 to 25, so each kind keeps a fixed number even if
 * members are reordered.
 */
namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

public enum HandleType
{
    /// <summary>
    /// Because Invalid is 0, a default or zero-filled HandleType reads as Invalid.
    /// </summary>
    Invalid = 0,
    ContentProvider = 1,
    Book = 2,
    BookHandle = 3,
    BookSearchResult = 4,
    BookSearchResultFuture = 5,
    BookInfoResult = 6,
    BookDownload = 7,
    DeviceHandle = 8,
    DeleteBook = 9,
    CopyBookToFolder = 10,
    FileDownload = 11,
    CategoryUpdate = 12,
    MagazineFuture = 13,
    MagazineResultFuture = 14,
    Magazine = 15,
    MagazineHandle = 16,
    IssueHandle = 17,
    IssueFuture = 18,
    IssueDownload = 19,
    BookLocalSearchResultFuture = 20,
    Message = 21,
    Bookmark = 22,
    BookImportProgress = 23,
    DebugMessage = 24,
    BookActionResult = 25,
}
