using BrailleReaderLib.Models;

namespace BrailleReaderLib.Services.Interface;

/// <summary>
/// Bookmarks are found by their position in the open document.
/// </summary>
public interface IBookmarkRepository
{
    Task CreateBookmark(string name, int position);

    Task DeleteBookmark(int position);

    Task<Bookmark> GetBookmark(int position);

    Task<List<Bookmark>> GetBookmarks();

    Task EditBookmark(int position, string value);
}
