using BrailleReaderLib.Models;
using KeyBRF.Models;

/// <summary>
/// The editor's document store: the current document, saving, import and export, and the list
/// of recent documents.
/// </summary>
public interface IBrailleDocumentRepository2
{
    event EventHandler<BrailleDocument> DocumentChanged;

    BrailleDocument CreateEmptyDocument();

    Task<BrailleDocument> PickAndOpenDocumentAsync();

    Task<bool> SaveAsync(BrailleDocument brailleDocument, string content);

    Task<bool> SaveToFileAsync(BrailleDocument brailleDocument, string content);

    Task<(bool, string)> SaveAsAsync(BrailleDocument brailleDocument, string content);

    Task<IEnumerable<BrailleDocument>> ListDocumentsAsync();

    ImportData ReadImportData(string filePath);

    void UpdateChecksumFromFile(BrailleDocument brailleDocument);

    bool Export(BrailleDocument brailleDocument, string content);

    Task<bool> DeleteAsync(BrailleDocument brailleDocument);

    bool SelectTranslationTable();

    Task<BrailleDocument> OpenAsync(string filePath);

    void RaiseDocumentChanged(BrailleDocument brailleDocument);
}
