using BrailleReaderLib.Models;

namespace BrailleReaderLib.Services.Interface;

/// <summary>
/// The document records the programs and the bookmark repository read and write.
/// </summary>
public interface IBrailleDocumentRepository
{
    Task<int> AddDocumentAsync(BrailleDocument document);

    Task<IEnumerable<BrailleDocument>> GetDocumentsByLastOpenedAsync(int top);

    BrailleDocument GetDocumentByFilePath(string filePath);

    Task<int> UpdateDocumentAsync(BrailleDocument document);

    Task<int> UpdateDocumentCursorPositionAsync(BrailleDocument document);

    Task<int> DeleteDocumentAsync(BrailleDocument document);

    Task<BrailleDocument?> GetLastOpenDocument();
}
