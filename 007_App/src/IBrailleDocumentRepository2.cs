using BrailleReaderLib.Models;
using KeyBRF.Models;

/// <summary>
/// The editor's document store: the current document, saving, import and export, and the list
/// of recent documents.
/// </summary>
public interface IBrailleDocumentRepository2
{
    event EventHandler<BrailleDocument> DocumentChanged;

    BrailleDocument GetCurrent();

    Task<BrailleDocument> GetCurrentAsync();

    Task<bool> SaveAsync(BrailleDocument brailleDocument, string content);

    Task<bool> RenameAsync(BrailleDocument brailleDocument, string content);

    Task<(bool, string)> ValidateAsync(BrailleDocument brailleDocument, string content);

    Task<IEnumerable<BrailleDocument>> ListDocumentsAsync();

    ImportData ReadImportData(string filePath);

    void SetCurrent(BrailleDocument brailleDocument);

    bool IsNameTaken(BrailleDocument brailleDocument, string content);

    Task<bool> DeleteAsync(BrailleDocument brailleDocument);

    bool HasUnsavedChanges();

    Task<BrailleDocument> OpenAsync(string filePath);

    void Register(BrailleDocument brailleDocument);
}
