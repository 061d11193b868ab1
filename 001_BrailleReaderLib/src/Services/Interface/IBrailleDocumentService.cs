using BrailleReaderLib.Models;

namespace BrailleReaderLib.Services.Interface;

public interface IBrailleDocumentService
{
    Task<BrailleDocument?> OpenDocument(string filePath);

    Task<bool> CloseDocumentAsync(BrailleDocument document, string nativeBrailleContent);
}
