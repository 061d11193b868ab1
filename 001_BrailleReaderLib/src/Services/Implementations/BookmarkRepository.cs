/*
 * Stores bookmarks against the currently open document, which
 * IBrailleDocumentRepository.GetLastOpenDocument supplies. Each method opens its own context
 * through DataContext.With. Create, delete and edit first fetch the open document and throw
 * NullReferenceException when there is none, then match bookmarks by position within that
 * document, while GetBookmark and GetBookmarks search every document.
 */
using BrailleReaderLib.Data;
using BrailleReaderLib.Models;
using BrailleReaderLib.Services.Interface;
using Microsoft.EntityFrameworkCore;

namespace BrailleReaderLib.Services.Implementations
{
    public class BookmarkRepository : IBookmarkRepository
    {
        IBrailleDocumentRepository documentRepository;
        public BookmarkRepository(IBrailleDocumentRepository documentRepository)
        {
            this.documentRepository = documentRepository;
        }

        public async Task CreateBookmark(string name, int position)
        {
            var bookmark = new Bookmark (name, position);
            var currentDocument = await documentRepository.GetLastOpenDocument();
            if (currentDocument == null)
            {
                throw new NullReferenceException("No document is currently open.");
            }
            await DataContext.With(async dbContext =>
            {
                dbContext.Bookmarks.Add(bookmark);
                // Attach tracks the document, which came from another context, as an existing
                // unchanged row, so SaveChanges inserts only the bookmark and sets its document
                // link.
                dbContext.Documents.Attach(currentDocument);
                bookmark.Document = currentDocument;
                dbContext.SaveChanges();
            });
        }

        public async Task DeleteBookmark(int position)
        {
            var currentDocument = await documentRepository.GetLastOpenDocument();
            if (currentDocument == null)
            {
                throw new NullReferenceException("No document is currently open.");
            }
            await DataContext.With(async dbContext =>
            {
                // FirstAsync throws when no bookmark has this position. Only bookmarks of the open
                // document are matched.
                Bookmark bookmark = await dbContext.Bookmarks.FirstAsync(b => b.Position == position && b.Document == currentDocument);
                dbContext.Bookmarks.Remove(bookmark);
                await dbContext.SaveChangesAsync();
            });
        }

        public async Task<Bookmark> GetBookmark(int position)
        {
            return await DataContext.With(async dbContext =>
            {
                // Matches the position across all documents and returns the first hit; FirstAsync
                // throws InvalidOperationException when none has it.
                return await dbContext.Bookmarks.FirstAsync((b => b.Position == position));
            });
        }

        public async Task<List<Bookmark>> GetBookmarks()
        {
            return await DataContext.With(async dbContext =>
            {
                // Returns the bookmarks of every document, not just the open one.
                return await dbContext.Bookmarks.ToListAsync();
            });
        }

        public async Task EditBookmark(int position, string value)
        {
            var currentDocument = await documentRepository.GetLastOpenDocument();
            if (currentDocument == null)
            {
                throw new NullReferenceException("No document is currently open.");
            }
            await DataContext.With(async dbContext =>
            {
                // Same lookup as DeleteBookmark, with EF comparing the documents by key; only the
                // name changes and the position stays.
                Bookmark bookmark = await dbContext.Bookmarks.FirstAsync(b => b.Position == position && b.Document == currentDocument);
                bookmark.Name = value;
                await dbContext.SaveChangesAsync();
            });
        }
    }
}
