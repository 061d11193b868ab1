/*
 * Stores one reading mode per book in the BookReadingPreferences table, running each operation
 * through LibraryDbContext.ExecuteAsync. Setting a mode updates the existing row or adds a new
 * one. Resetting removes every row, and removing deletes a single book's row if it exists. The
 * three write methods catch and log any exception, so callers are not told of a failure.
 * GetPreferenceAsync has no handler and falls back to LoadOptions.Default only when no row exists.
 */
using System;
using System.Threading.Tasks;
using Zaltaria.NLogger;
using Microsoft.EntityFrameworkCore;

/// <summary>
/// Stores the preferred reading mode of each book
/// </summary>
internal sealed class PreferenceService : IReaderPreferences
{
    public async Task ResetPreferencesAsync()
    {
        try
        {
            await LibraryDbContext.ExecuteAsync(async database =>
            {
                // All rows are loaded so they can be removed together in a single
                // SaveChangesAsync.
                var preferences = await database.BookReadingPreferences.ToListAsync();
                database.BookReadingPreferences.RemoveRange(preferences);
                await database.SaveChangesAsync();
            });
        }
        catch (Exception ex)
        {
            NLogger.Error("Failed to clear the book reading preferences", ex, nameof(PreferenceService));
        }
    }

    public async Task SetPreferenceAsync(string bookId, LoadOptions mode)
    {
        try
        {
            await LibraryDbContext.ExecuteAsync(async database =>
            {
                // Find looks up by primary key and runs synchronously, unlike the
                // FirstOrDefaultAsync lookups in the other methods.
                var preference = database.BookReadingPreferences.Find(bookId);
                if (preference != null)
                {
                    preference.PreferredMode = mode;
                }
                else
                {
                    database.BookReadingPreferences.Add(new BookPreference { BookId = bookId, PreferredMode = mode });
                }
                await database.SaveChangesAsync();
            });
        }
        catch (Exception ex)
        {
            NLogger.Error("Failed to save the reading preference of book " + bookId, ex, nameof(PreferenceService));
        }
    }

    public async Task<LoadOptions> GetPreferenceAsync(string bookId)
    {
        return await LibraryDbContext.ExecuteAsync(async database =>
        {
            var preference = await database.BookReadingPreferences.FirstOrDefaultAsync(p => p.BookId == bookId);
            // A book with no stored row yields LoadOptions.Default.
            return preference?.PreferredMode ?? LoadOptions.Default;
        });
    }

    public async Task RemovePreferenceAsync(string bookId)
    {
        try
        {
            await LibraryDbContext.ExecuteAsync(async database =>
            {
                var preference = await database.BookReadingPreferences.FirstOrDefaultAsync(p => p.BookId == bookId);
                // When there is no row, nothing is removed and SaveChangesAsync is not called.
                if (preference != null)
                {
                    database.BookReadingPreferences.Remove(preference);
                    await database.SaveChangesAsync();
                }
            });
        }
        catch (Exception ex)
        {
            NLogger.Error("Failed to delete the reading preference of book " + bookId, ex, nameof(PreferenceService));
        }
    }
}
