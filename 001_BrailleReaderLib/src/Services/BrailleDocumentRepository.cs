using BrailleReaderLib.Data;
using BrailleReaderLib.Models;
using BrailleReaderLib.Services.Interface;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BrailleReaderLib.Services
{
    /// <summary>
    ///     The BrailleDocumentRepository stores and retrieves BrailleDocuments in the database.
    /// </summary>
    internal sealed class BrailleDocumentRepository : IBrailleDocumentRepository
    {
        // INSERT Methods.

        /// <summary>
        ///     Adds a BrailleDocument to the database for persistent storing.
        /// </summary>
        /// <param name="document">BrailleDocument instance to add.</param>
        public async Task<int> AddDocumentAsync(BrailleDocument document)
        {
            // A null document returns 0, the same count as a save that wrote nothing.
            if (document == null)
            {
                return 0;
            }

            return await DataContext.With(async dataContext =>
            {
                dataContext.Add(document);
                // The result is the number of rows written.
                return await dataContext.SaveChangesAsync();
            });
        }

        // SELECT Methods

        /// <summary>
        ///     Retrieves all BrailleDocuments from the database.
        /// </summary>
        /// <returns>BrailleDocument collection containing all BrailleDocuments stored in the database.</returns>
        public async Task<IEnumerable<BrailleDocument>> GetDocumentsAsync()
        {
            return await DataContext.With(async dataContext =>
                await dataContext.Documents.ToListAsync());
        }

        /// <summary>
        ///     Retrieves the given number of latest opened BrailleDocuments from the database ordered by their LastOpened property.
        /// </summary>
        /// <returns>BrailleDocument collection containing the latest opened BrailleDocuments stored in the database.</returns>
        public async Task<IEnumerable<BrailleDocument>> GetDocumentsByLastOpenedAsync(int top)
        {
            // Newest LastOpened first; a top of 0 gives an empty list.
            return await DataContext.With(async dataContext =>
                await dataContext.Documents
                    .OrderByDescending(d => d.LastOpened)
                    .Take(top)
                    .ToListAsync()
            );
        }

        /// <summary>
        ///     Retrieves the BrailleDocument with the specified document path as it's file path reference.
        /// </summary>
        /// <param name="filePath">String with file path of BrailleDocument to retrieve.</param>
        /// <returns>BrailleDocument with the matching file path or null any document cannot be found matching the file path.</returns>
        public BrailleDocument GetDocumentByFilePath(string filePath)
        {
            // Returns null when no path matches. The equality runs in SQLite, so case handling
            // follows the column's collation.
            return DataContext.With(dataContext => dataContext.Documents
                .FirstOrDefault(d => d.FilePath == filePath)
            );
        }

        /// <summary>
        ///     Retrieves the most recently opened BrailleDocument, or null when none is stored.
        /// </summary>
        public async Task<BrailleDocument?> GetLastOpenDocument()
        {
            return (await GetDocumentsByLastOpenedAsync(1)).FirstOrDefault();
        }

        // UPDATE Methods

        /// <summary>
        ///     Updates the all BrailleDocument properties of the matched document.
        /// </summary>
        /// <param name="document">BrailleDocument to update.</param>
        public async Task<int> UpdateDocumentAsync(BrailleDocument document)
        {
            if (document == null)
            {
                return 0;
            }

            return await DataContext.With(async dataContext =>
            {
                // Loads the stored row by key and copies the fields onto the tracked entity, so
                // only the changed columns are written. When no row has this DocumentId nothing is
                // tracked and the save returns 0.
                var fetchedDocument = dataContext.Documents.FirstOrDefault(d => d.DocumentId == document.DocumentId);

                if (fetchedDocument != null)
                {
                    fetchedDocument.FilePath = document.FilePath;
                    fetchedDocument.CheckSum = document.CheckSum;
                    fetchedDocument.FileName = document.FileName;
                    fetchedDocument.CursorPosition = document.CursorPosition;
                    fetchedDocument.LastOpened = document.LastOpened;
                }

                return await dataContext.SaveChangesAsync();
            });
        }

        /// <summary>
        ///     Updates the CursorPosition of the matched BrailleDocument.
        /// </summary>
        /// <param name="document">Document to persist cursor position.</param>
        public async Task<int> UpdateDocumentCursorPositionAsync(BrailleDocument document)
        {
            return await DataContext.With(async dataContext =>
            {
                // Only CursorPosition is copied; every other field of the passed document is
                // ignored. An unknown DocumentId makes the save return 0.
                var fetchedDocument = dataContext.Documents.FirstOrDefault(d => d.DocumentId == document.DocumentId);
                if (fetchedDocument != null)
                {
                    fetchedDocument.CursorPosition = document.CursorPosition;
                }

                return await dataContext.SaveChangesAsync();
            });
        }

        // DELETE Methods

        /// <summary>
        ///     Deletes the BrailleDocument from the database.
        /// </summary>
        /// <param name="document">BrailleDocument to remove.</param>
        public async Task<int> DeleteDocumentAsync(BrailleDocument document)
        {
            if (document == null)
            {
                return 0;
            }

            return await DataContext.With(async dataContext =>
            {
                // Remove on an entity not loaded here marks it Deleted by its key. If that row no
                // longer exists, SaveChangesAsync throws instead of returning 0.
                dataContext.Remove(document);
                return await dataContext.SaveChangesAsync();
            });
        }
    }
}
