/*
 * Keeps braille document records in SQLite and reads and overwrites the bytes of the open
 * document, meaning the record with the latest LastOpened. Six interface members pass straight
 * through to a Services.BrailleDocumentRepository instance; the rest open a fresh context per call
 * through DataContext.With, and most log the exception message and rethrow. GetBraille,
 * SaveReplacementValueToDisk and GetFileLength each look up the open document again and work in
 * byte offsets over UTF-8 data. SaveEdits and SaveReplacements build on GetBraille to fetch or
 * check the bytes around a position before writing over them.
 */
using BrailleReaderLib.Data;
using BrailleReaderLib.Models;
using BrailleReaderLib.Services.Interface;
using Zaltaria.NLogger;
using Microsoft.EntityFrameworkCore;
using System.Security.Cryptography;
using System.Text;

namespace BrailleReaderLib.Services.Implementations
{
    public class BrailleDocumentRepository : IBrailleDocumentRepository
    {
        // The record operations the programs call through IBrailleDocumentRepository are those of
        // Services.BrailleDocumentRepository.
        private readonly Services.BrailleDocumentRepository records = new();

        public Task<int> AddDocumentAsync(BrailleDocument document) => records.AddDocumentAsync(document);

        public Task<IEnumerable<BrailleDocument>> GetDocumentsByLastOpenedAsync(int top) => records.GetDocumentsByLastOpenedAsync(top);

        /// <summary>
        /// Explicit interface implementation: callers holding IBrailleDocumentRepository reach the
        /// records lookup, while the async GetDocumentByFilePath below, which matches by checksum,
        /// is reachable only through this class's own type.
        /// </summary>
        BrailleDocument IBrailleDocumentRepository.GetDocumentByFilePath(string filePath) => records.GetDocumentByFilePath(filePath);

        public Task<int> UpdateDocumentAsync(BrailleDocument document) => records.UpdateDocumentAsync(document);

        public Task<int> UpdateDocumentCursorPositionAsync(BrailleDocument document) => records.UpdateDocumentCursorPositionAsync(document);

        public Task<int> DeleteDocumentAsync(BrailleDocument document) => records.DeleteDocumentAsync(document);

        public async Task<BrailleDocument?> GetLastOpenDocument()
        {
            try
            {
                var document = await DataContext.With(async dbContext =>
                {
                    // Ascending order by LastOpened and taking the last row give the most recently
                    // opened document; an empty table yields null.
                    return await dbContext.Documents.OrderBy(d => d.LastOpened).LastOrDefaultAsync();
                });
                if (document == null)
                {
                    return null;
                }
                else
                {
                    return document;
                }
            }
            catch (Exception ex)
            {
                NLogger.Error(ex.Message);
                // throw; rethrows the same exception with its stack trace after the message is
                // logged.
                throw;
            }
        }

        public async Task<BrailleDocument?> GetDocument(int id)
        {
            try
            {
                var document = await DataContext.With(async dbContext =>
                {
                    // An unknown id gives null, logged at debug level rather than as an error.
                    return await dbContext.Documents.FirstOrDefaultAsync(b => b.DocumentId == id);
                });
                if (document == null)
                {
                    NLogger.Debug("No document found in database.");
                    return null;
                }
                return document;
            }
            catch (Exception ex)
            {
                NLogger.Error(ex.Message);
                throw;
            }
        }

        public async Task<BrailleDocument?> GetDocumentByFilePath(string filePath)
        {
            try
            {
                // A missing file returns null before hashing, since opening it to hash would
                // throw.
                if (!File.Exists(filePath))
                {
                    return null;
                }
                // The lookup ignores the path: a file with identical bytes elsewhere matches the
                // same record, and any change to the bytes changes the checksum.
                string checksum = GetSHA256CheckSum(filePath);
                var document = await DataContext.With(async dbContext =>
                {
                    return await dbContext.Documents.FirstOrDefaultAsync(b => b.CheckSum == checksum);
                });
                if (document == null)
                {
                    return null;
                }
                return document;
            }
            catch (Exception ex)
            {
                NLogger.Error(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Adds a new row on every call; it doesn't look for an existing record with the same
        /// checksum.
        /// </summary>
        public async Task CreateDocument(string filePath)
        {
            try
            {
                string checksum = GetSHA256CheckSum(filePath);
                var document = new BrailleDocument(filePath, checksum, Path.GetFileName(filePath));
                await DataContext.With(async dbContext =>
                {
                    dbContext.Documents.Add(document);
                    await dbContext.SaveChangesAsync();
                });
            }
            catch (Exception ex)
            {
                NLogger.Error(ex.Message);
                throw;
            }
        }

        public async Task UpdateCursorPosition(int position)
        {
            try
            {
                // Throws NullReferenceException when there are no records; like every failure here
                // it is logged and rethrown.
                var currentDocument = await this.GetLastOpenDocument();
                if (currentDocument == null)
                {
                    throw new NullReferenceException("No document is currently open.");
                }
                await DataContext.With(async dbContext =>
                {
                    //Must attach to tracker to make changes.
                    dbContext.Documents.Attach(currentDocument);
                    currentDocument.CursorPosition = position;
                    // Refreshing LastOpened keeps this record the one GetLastOpenDocument returns.
                    currentDocument.LastOpened = DateTime.Now;
                    await dbContext.SaveChangesAsync();
                });
            }
            catch (Exception ex)
            {
                NLogger.Error(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Overwrites value's UTF-8 bytes into the open file at byte offset position, reading a
        /// window that starts five bytes earlier (or at position itself when position is 5 or less)
        /// and writing the window back where it was read. A bookmark must exist at position in some
        /// document, or it throws.
        /// </summary>
        public async Task SaveEdits(int position, string value)
        {
            try
            {
                var currentDocument = await this.GetLastOpenDocument();
                if (currentDocument == null)
                {
                    throw new NullReferenceException("No document is currently open.");
                }
                await DataContext.With(async dbContext =>
                {
                    dbContext.Documents.Attach(currentDocument);
                    var bm = await dbContext.Bookmarks.FirstOrDefaultAsync(b => b.Position == position);
                    if (bm == null)
                    {
                        throw new Exception("Could not locate the bookmark in the database.");
                    }

                    int startPos;
                    // Example: position 12 with value "ab" gives startPos 7 and requests bytes 7
                    // up to 19, so the value lands at index 5 of the window; position 3 gives
                    // startPos 3 and index 0.
                    if(position > 5)
                    {
                        startPos = position - 5;
                    }
                    else
                    {
                        startPos = position;
                    }
                    //keep the position and 5 characters before and after and make the change in the characters.
                    string beforeValue = await GetBraille(startPos, position + 5 + value.Length);
                    // GetBraille returns empty when position lies at or beyond the end of the
                    // file, since no bytes are read.
                    if (beforeValue == string.Empty)
                    {
                        throw new Exception("Could not locate the file on the filesystem.");
                    }
                    byte[] beforeBytes = Encoding.UTF8.GetBytes(beforeValue);
                    // A one-character value becomes empty, so nothing is copied and the window is
                    // written back as read.
                    string diff = value.Length > 1 ? value : "";
                    byte[] valueBytes = Encoding.UTF8.GetBytes(diff);
                    for (int i = 0; i < valueBytes.Length; i++)
                    {
                        // The window must hold position - startPos + valueBytes.Length bytes, or
                        // this index throws IndexOutOfRangeException.
                        beforeBytes[position - startPos + i] = valueBytes[i];
                    }
                    string replacementString = Encoding.UTF8.GetString(beforeBytes);
                    if (replacementString != string.Empty)
                    {
                        await SaveReplacementValueToDisk(replacementString, startPos);
                    }
                    await dbContext.SaveChangesAsync();
                });
            }
            catch (Exception ex)
            {
                NLogger.Error(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Writes the UTF-8 bytes of replacementString into the open file from byte offset and
        /// reports true; failures are logged and rethrown.
        /// </summary>
        private async Task<bool> SaveReplacementValueToDisk(string replacementString, int offset = 0)
        {
            try
            {
                var document = await this.GetLastOpenDocument();
                var filePath = document!.FilePath;
                // Bytes are written from offset (0 unless given), and FileShare.Read lets other
                // readers keep the file open meanwhile.
                using var file = File.Open(filePath, FileMode.Open, FileAccess.Write, FileShare.Read);
                // FileMode.Open doesn't truncate, so bytes past the written range keep their old
                // values and a shorter text leaves the old tail in place.
                file.Seek(offset, SeekOrigin.Begin);
                byte[] textBytes = Encoding.UTF8.GetBytes(replacementString);

                //Default encoding can't handle all braille characters.
                await file.WriteAsync(textBytes, 0, textBytes.Length);
                return true;
            }
            catch (Exception ex)
            {
                NLogger.Error(ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Applies a list of (byte position, text) overwrites to the open file in memory and writes
        /// the whole text back once from offset 0. An empty list logs a warning and returns without
        /// touching the file.
        /// </summary>
        public async Task SaveReplacements(List<(int, string)> values)
        {
            try
            {
                if (values.Count == 0)
                {
                    NLogger.Warn("Document.SaveReplacements called with an empty list.");
                    return;
                }
                // Read once as text; each replacement re-encodes it to UTF-8 so the positions stay
                // byte offsets.
                string text = await GetAllFileEncodedText();

                //Resource heavy but manipulating a fixed size text is faster than writing the file back to the disk each time.
                foreach ((int, string) value in values)
                {
                    int startPos;
                    int pos = value.Item1;

                    // Position 0 has no preceding character, so the window starts at pos. For
                    // example, pos 10 reads bytes 9 to 12; the read only checks that the position
                    // lies in the file.
                    if (pos > 0)
                    {
                        startPos = pos - 1;
                    }
                    else
                    {
                        startPos = pos;
                    }

                    string oldString = await GetDecodedSegment(startPos, pos + 2);
                    if (oldString == string.Empty)
                    {
                        // An empty read means pos is at or past the end of the file, and the whole
                        // batch stops before anything is written.
                        throw new Exception("Could not locate the old value in the existing file.");
                    }

                    // Only Item2's bytes are written at pos, so the characters around it stay whole
                    // whatever their width (one byte in ASCII braille, three in Unicode braille).
                    string newString = value.Item2;

                    byte[] result = Encoding.UTF8.GetBytes(text);
                    if (newString != string.Empty)
                    {
                        byte[] replacementBytes = Encoding.UTF8.GetBytes(newString);
                        int replacementPosition = pos;
                        int count = 0;
                        // Bytes are overwritten, not inserted, so the text keeps its length; pos +
                        // replacementBytes.Length must not exceed the array, or the write throws
                        // IndexOutOfRangeException.
                        for (int i = replacementPosition; i < replacementPosition + replacementBytes.Length; i++)
                        {
                            result[i] = replacementBytes[count];
                            count++;
                        }
                        // Decoding here lets the next replacement start from the updated text; an
                        // empty Item2 leaves it unchanged.
                        text = Encoding.UTF8.GetString(result);
                    }
                }
                // Written from offset 0 as a single write covering the whole text.
                await SaveReplacementValueToDisk(text);
            }
            catch (Exception ex)
            {
                NLogger.Error(ex.Message);
                throw;
            }
        }

        public async Task<string> GetDecodedSegment(int startPos, int endPos)
        {
            // The UTF-8 round trip returns the same string GetBraille produced, since that string
            // already came from UTF-8 decoding.
            string encodedSegment = await GetBraille(startPos, endPos);
            byte[] stringbytes = Encoding.UTF8.GetBytes(encodedSegment);
            return Encoding.UTF8.GetString(stringbytes);
        }

        public async Task<string> GetAllFileEncodedText()
        {
            var document = await this.GetLastOpenDocument();
            var filePath = document!.FilePath;
            // Reads the whole file into one string; ReadAllTextAsync detects a byte order mark and
            // otherwise decodes UTF-8.
            return await File.ReadAllTextAsync(filePath);
        }

        public string GetSHA256CheckSum(string filePath)
        {
            using SHA256 SHA256 = SHA256.Create();
            using FileStream fileStream = File.OpenRead(filePath);
            // SHA-256 gives 32 bytes, which Base64 turns into the 44-character string stored as
            // CheckSum.
            return Convert.ToBase64String(SHA256.ComputeHash(fileStream));
        }

        /// <summary>
        /// Returns the text decoded from bytes start up to end, end excluded, of the open file.
        /// </summary>
        public async Task<string> GetBraille(int start, int end)
        {
            try
            {
                // start >= end logs an error and returns an empty string rather than throwing.
                if ((start >= end))
                {
                    NLogger.Error($"Start {start} is greater that end {end }.  Check your logic.");
                    return string.Empty;
                }
                var document = await this.GetLastOpenDocument();
                using var file = File.Open(document!.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                file.Seek(start, SeekOrigin.Begin);
                var buffer = new byte[end - start];
                // Read returns fewer bytes than asked near the end of the file: a 10-byte file
                // read from 8 to 14 yields 2 bytes, and from 10 onward yields none, hence an empty
                // string.
                var byteCount = file.Read(buffer, 0, end - start);
                // A multi-byte character cut by either boundary decodes as U+FFFD.
                return System.Text.Encoding.UTF8.GetString(buffer, 0, byteCount);
            }
            catch (Exception ex)
            {
                NLogger.Error(ex.Message);
                throw;
            }
        }

        public async Task<int> GetFileLength()
        {
            try
            {
                var document = await this.GetLastOpenDocument();
                using var file = File.Open(document!.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                // Length in bytes, not characters, cast to int.
                return (int)file!.Length;
            }
            catch (Exception ex)
            {
                NLogger.Error(ex.Message);
                throw;
            }
        }

        public async Task<List<BrailleDocument>?> GetAll()
        {
            return await DataContext.With(async dbContext =>
            {
                return await dbContext.Documents.ToListAsync();
            });
        }

        public async Task ClearDocuments()
        {
            await DataContext.With(async dbContext =>
            {
                // Rows are loaded first because RemoveRange works on tracked entities; SaveChanges
                // then deletes them all in one call.
                var docs = await dbContext.Documents.ToListAsync();
                dbContext.RemoveRange(docs);
                await dbContext.SaveChangesAsync();
            });
        }
    }
}
