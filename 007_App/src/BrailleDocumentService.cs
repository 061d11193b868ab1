using System.IO;
using System.Text;
using System.Threading;
using System.Windows;
using App.Shell;
using BrailleReaderLib.Models;
using BrailleReaderLib.Services.Interface;
using BrailleReaderLib.Utils;
using BrailleTranslationLib;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using KeyBRF.Models;
using LicensingLib.Services.Interfaces;
using Windows.UI.Notifications;

/// <summary>
/// Represents a service that manages braille documents.
/// </summary>
internal sealed class BrailleDocumentService : BrailleReaderLib.Services.BrailleDocumentService, IBrailleDocumentRepository2
{
    #region Events

    /// <inheritdoc />
    public event EventHandler<BrailleDocument> DocumentChanged;

    #endregion

    #region Fields

    private readonly IFileManagerDialogService _fileManagerDialogService;
    private readonly IBrailleDocumentRepository _documentRepository;
    private readonly ILicensingManager _licensingManager;
    private readonly ISettingsStore _applicationSettingsService;
    private readonly TranslatorManager _translatorManager;
    private ExportData _exportData;
    private ImportData _importData;

    #endregion

    #region Constructors

    /// <inheritdoc />
    public BrailleDocumentService(IBrailleDocumentRepository keyBrfRepository, IFileManagerDialogService fileManagerDialogService, ILicensingManager licensingManager, ISettingsStore applicationSettingsService) : base(keyBrfRepository)
    {
        _fileManagerDialogService = fileManagerDialogService;
        _documentRepository = keyBrfRepository;
        _licensingManager = licensingManager;
        _applicationSettingsService = applicationSettingsService;
        _translatorManager = new TranslatorManager(true);
    }

    #endregion

    #region IBrailleDocumentRepository2

    /// <inheritdoc />
    public BrailleDocument CreateEmptyDocument() => new(string.Empty) { CursorPosition = 0, CheckSum = string.Empty };

    /// <inheritdoc />
    public async Task<BrailleDocument> PickAndOpenDocumentAsync()
    {
        try
        {
            // A null or empty path means the picker was dismissed, which returns null the same way
            // a failure does.
            var filePath = await ((IDialogService)_fileManagerDialogService).ShowFilePickerDialog(GetDefaultFolderPath(), GetFileDialogFilters());

            if (string.IsNullOrEmpty(filePath))
            {
                return null;
            }

            UpdateDefaultFolderPath(filePath);

            return await OpenDocument(filePath);
        }
        catch (Exception exception)
        {
            ((IDialogService)_fileManagerDialogService).ShowGenericMessageBox(StringResources.ResourceString40());
            NLogger.Error(@"Error opening document", exception, nameof(BrailleDocumentService), 69);

            return null;
        }
    }

    /// <summary>
    /// Checks the Crc of a document and saves it.
    /// </summary>
    /// <param name="brailleDocument">The braille document</param>
    /// <param name="content">The content of the document.</param>
    /// <returns>Returns false if the user cancelled; otherwise the result of the save.</returns>
    public async Task<bool> SaveAsync(BrailleDocument brailleDocument, string content)
    {
        // BRF content is hashed in Unicode braille form, matching UpdateChecksum, so the
        // comparison below must convert first or BRF files would always look modified.
        if (BrailleUtils.IsBrfDocument(brailleDocument.FilePath))
        {
            NLogger.Debug(@"Converting Ascii to Unicode", nameof(BrailleDocumentService), 87);

            content = BrailleUtils.AsciiBrailleToUnicodeBraille(content);
        }

        // A mismatch means the file's checksum differs from the content; Cancel aborts, Yes writes
        // through SaveToFileAsync, and No falls through to save only the cursor position.
        if (brailleDocument.CheckSum != GetDocumentChecksumByContent(content))
        {
            NLogger.Debug(@"CRC has been modified outside of the App. Ask for confirmation", nameof(BrailleDocumentService), 93);
            var result = ((IDialogService)_fileManagerDialogService).ShowYesNoCancelDialog(StringResources.FileChanged(), StringResources.ResourceString11(), MessageBoxResult.Yes);
            switch (result)
            {
                case MessageBoxResult.Cancel:
                    return false;
                case MessageBoxResult.Yes:
                    return await SaveToFileAsync(brailleDocument, content);
                case MessageBoxResult.No:
                default:
                    break;
            }
        }

        // Content is not written to disk on this path; only the cursor position is stored.
        await _documentRepository.UpdateDocumentCursorPositionAsync(brailleDocument);

        return true;
    }

    /// <summary>
    /// Saves the specified brailleDocument with the given content to disk.
    /// </summary>
    /// <param name="brailleDocument">The brailleDocument to be saved.</param>
    /// <param name="content">The content to be saved.</param>
    /// <returns>True if the save was successful, otherwise false.</returns>
    public async Task<bool> SaveToFileAsync(BrailleDocument brailleDocument, string content)
    {
        // If the file no longer exists, the user picks a new location; otherwise it is overwritten
        // in place.
        if (!File.Exists(brailleDocument.FilePath))
        {
            var (result, _) = await SaveAsAsync(brailleDocument, content);

            return result;
        }

        return await WriteFileAsync(brailleDocument, content);
    }

    /// <summary>
    /// Saves the specified document with the given content to a path chosen by the user.
    /// </summary>
    /// <param name="brailleDocument">The braille document to be saved.</param>
    /// <param name="content">The content to be saved.</param>
    /// <returns>Returns true (non empty file name) and the file name</returns>
    public async Task<(bool, string)> SaveAsAsync(BrailleDocument brailleDocument, string content)
    {
        // Starts in the document's own folder when it has a path; GetDirectoryName returns null
        // for a root path, hence the second fallback.
        var defaultFolder = string.IsNullOrEmpty(brailleDocument.FilePath)
            ? GetDefaultFolderPath()
            : Path.GetDirectoryName(brailleDocument.FilePath) ?? GetDefaultFolderPath();

        var defaultFileName = string.IsNullOrEmpty(brailleDocument.FileName)
            ? StringResources.ResourceString07()
            : Path.GetFileNameWithoutExtension(brailleDocument.FileName);
        var filePath = ((IDialogService)_fileManagerDialogService).ShowSaveFileDialog(defaultFolder, defaultFileName, GetFileDialogFilters(), 0);

        // An empty path from a cancelled dialog leaves the stored default folder unchanged.
        UpdateDefaultFolderPath(filePath);

        var result = !string.IsNullOrEmpty(filePath);

        if (result)
        {
            brailleDocument.FilePath = filePath;
            result = await WriteFileAsync(brailleDocument, content);
        }

        var fileName = Path.GetFileName(brailleDocument.FilePath);

        return (result, fileName);
    }

    /// <summary>
    /// Writes the document content to disk and records it in the repository.
    /// </summary>
    /// <param name="brailleDocument">The braille document</param>
    /// <param name="content">The content to write.</param>
    /// <returns>Returns true if the content was written; otherwise false.</returns>
    public async Task<bool> WriteFileAsync(BrailleDocument brailleDocument, string content)
    {
        // BRF files go to the repository and checksum as Unicode braille but reach disk as ASCII
        // braille, hence the round trip.
        if (BrailleUtils.IsBrfDocument(brailleDocument.FilePath))
        {
            NLogger.Debug(@"Converting Ascii to Unicode", nameof(BrailleDocumentService), 159);

            try
            {
                content = BrailleUtils.AsciiBrailleToUnicodeBraille(content);

                brailleDocument.CheckSum = GetDocumentChecksumByContent(content);

                // A DocumentId of 0 marks a document never stored, so it is added with a file name
                // taken from its path.
                if (brailleDocument.DocumentId == 0)
                {
                    brailleDocument.FileName = Path.GetFileName(brailleDocument.FilePath);
                    await _documentRepository.AddDocumentAsync(brailleDocument);
                }
                else
                {
                    await _documentRepository.UpdateDocumentAsync(brailleDocument);
                }

                content = BrailleUtils.UnicodeBrailleToAsciiBraille(content);
            }
            catch (IndexOutOfRangeException)
            {
                ((IDialogService)_fileManagerDialogService).ShowGenericMessageBox(StringResources.CantLoadFile());

                // Both failure branches return before the write below, so the file on disk is
                // untouched.
                return false;
            }
            catch (Exception exception)
            {
                NLogger.Error(@"Issue with KeyBrf", exception, nameof(BrailleDocumentService), 186);
                ((IDialogService)_fileManagerDialogService).ShowGenericMessageBox(exception.Message);

                return false;
            }
        }
        else
        {
            NLogger.Debug(ResourceStringLoader.GetString(-1811928964), nameof(BrailleDocumentService), 193);
            // Non-BRF files only get a checksum; no repository record is added or updated.
            UpdateChecksum(brailleDocument, content);
        }

        await File.WriteAllTextAsync(brailleDocument.FilePath, content);

        return true;
    }

    /// <inheritdoc />
    public async Task<IEnumerable<BrailleDocument>> ListDocumentsAsync()
    {
        // Only the ten most recently opened documents are returned.
        return await _documentRepository.GetDocumentsByLastOpenedAsync(QuantityLastOpened);
    }

    /// <summary>
    /// Imports a braille document to ascii
    /// </summary>
    /// <param name="filePath">The path of the file to import.</param>
    /// <returns></returns>
    public ImportData ReadImportData(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            return null;
        }

        // The license check is started without being awaited, so the import proceeds regardless of
        // its outcome.
        Task.Run(CheckLicenseCallback);
        
        var importData = new ImportData(filePath, string.Empty);
        // ImportCallback takes only a token, so its input and output travel through this field.
        _importData = importData;       

        ((IDialogService)_fileManagerDialogService).ShowCancellablePleaseWaitDialog(
            StringResources.ImportingBraille(),
            ImportCallback,
            StringResources.ResourceString21());

        importData.BrailleContent = _importData.BrailleContent;
        // Clearing the field makes any later ImportCallback return at its null check.
        _importData = null;

        return importData;
    }

    /// <summary>
    /// Logs the encodings available on the system.
    /// </summary>
    public static void LogAvailableEncodings()
    {
        foreach (var info in Encoding.GetEncodings())
        {
            NLogger.Debug($@"Encoding: {info.CodePage} - {info.Name}", nameof(BrailleDocumentService), 229);
        }
    }

    /// <summary>
    /// Updates the checksum of a document from its file on disk.
    /// </summary>
    /// <param name="brailleDocument">The braille document</param>
    public void UpdateChecksumFromFile(BrailleDocument brailleDocument)
    {
        // Throws if the file is missing; the checksum reflects the file on disk, not unsaved
        // edits.
        var documentContent = File.ReadAllText(brailleDocument.FilePath);
        UpdateChecksum(brailleDocument, documentContent);
        NLogger.Debug(ResourceStringLoader.GetString(-1811928259) + brailleDocument.CheckSum, nameof(BrailleDocumentService), 237);
    }

    /// <summary>
    /// Updates the checksum of a document from the given content.
    /// </summary>
    /// <param name="brailleDocument">The braille document</param>
    /// <param name="content">The content of the document.</param>
    public void UpdateChecksum(BrailleDocument brailleDocument, string content)
    {
        if (BrailleUtils.IsBrfDocument(brailleDocument.FilePath))
        {
            NLogger.Debug(@"Converting Ascii to Unicode", nameof(BrailleDocumentService), 244);

            content = BrailleUtils.AsciiBrailleToUnicodeBraille(content);
        }

        var documentChecksum = GetDocumentChecksumByContent(content);
        NLogger.Debug(ResourceStringLoader.GetString(-1811928349) + documentChecksum, nameof(BrailleDocumentService), 249);
        brailleDocument.CheckSum = documentChecksum;
    }

    /// <summary>
    /// Exports a document with braille translation
    /// </summary>
    /// <param name="brailleDocument">The braille document</param>
    /// <param name="content">The content to export.</param>
    /// <returns>Returns true if the export is successful; otherwise false. </returns>
    public bool Export(BrailleDocument brailleDocument, string content)
    {
        var fileName = string.IsNullOrEmpty(brailleDocument.FileName)
            ? StringResources.ResourceString07()
            : Path.GetFileNameWithoutExtension(brailleDocument.FileName);
        var givenPath = ((IDialogService)_fileManagerDialogService).ShowSaveFileDialog(GetDefaultFolderPath(), fileName, StringResources.ResourceString38(), 0);

        UpdateDefaultFolderPath(givenPath);

        // The callback reads its input from this field.
        _exportData = new ExportData(givenPath, content);

        // Short-circuit: an empty path returns false without showing the wait dialog or running
        // the export.
        return !string.IsNullOrEmpty(givenPath) && ((IDialogService)_fileManagerDialogService).ShowCancellablePleaseWaitDialog(
            StringResources.ResourceString18(),
            ExportCallback,
            StringResources.ResourceString17());
    }

    /// <inheritdoc />
    public async Task<bool> DeleteAsync(BrailleDocument brailleDocument)
    {
        // True only when the repository reports at least one affected row.
        return await _documentRepository.DeleteDocumentAsync(brailleDocument) > 0;
    }

    /// <summary>
    /// Shows the translator menu and stores the selected translation table.
    /// </summary>
    /// <returns>Returns true if a table was selected; otherwise false.</returns>
    public bool SelectTranslationTable()
    {
        // Set by the command the menu invokes on selection; it stays null if the menu closes
        // without a choice.
        object result = null;

        var parameters = new NavigationParameters();
        parameters.Add(ResourceStringLoader.GetString(-1811928472), new DelegateCommand(value => result = value, null));
        parameters.Add(ResourceStringLoader.GetString(-1811928504), _translatorManager);

        ((IDialogService)_fileManagerDialogService).ShowDialog(
            typeof(TranslatorMenuViewModel),
            StringResources.ResourceString03(),
            parameters,
            SizeToContent.Manual,
            WindowStartupLocation.CenterOwner,
            false,
            false);

        if (result == null)
        {
            return false;
        }

        try
        {
            var tableName = result.ToString();
            // The chosen table name is what ImportCallback and ExportCallback later look up.
            _applicationSettingsService.SetPreferredTranslatorId(tableName);
        }
        catch (FormatException exception)
        {
            NLogger.Error(ResourceStringLoader.GetString(-1811928535), exception, nameof(BrailleDocumentService), 427);
            ((IDialogService)_fileManagerDialogService).ShowGenericMessageBox(StringResources.ResourceString39());

            return false;
        }

        return true;
    }

    /// <summary>
    /// Opens a document at the specified file path.
    /// If the specified file path is null, a document instance is returned.
    /// </summary>
    /// <param name="filePath">The file path of the document to open.</param>
    /// <returns>Returns document</returns>
    public async Task<BrailleDocument> OpenAsync(string filePath) => await OpenDocument(filePath);

    /// <inheritdoc />
    public void RaiseDocumentChanged(BrailleDocument brailleDocument)
    {
        DocumentChanged?.Invoke(this, brailleDocument);
    }

    #endregion

    #region Private

    private void CheckLicenseCallback()
    {
        _licensingManager.DoLicenseCheck(false);
    }

    /// <summary>
    /// Gets the file dialog filters for braille-related documents.
    /// </summary>
    /// <returns>The descriptions of the braille and text filters joined together.</returns>
    private string GetFileDialogFilters() =>
        string.Join(ResourceStringLoader.GetString(-1811928563), new[] { StringResources.BrailleReadyFormatDescription(), StringResources.ResourceString02() });

    private Encoding GetEncoding()
    {
        // All system encodings are logged on every call, so once per import or export.
        LogAvailableEncodings();

        try
        {
            // The PreferredEncoding setting is used as the encoding name; an unknown name or any other failure
            // falls back to Encoding.Default, which is UTF-8 on .NET 8.
            return Encoding.GetEncoding(_applicationSettingsService.PreferredEncoding);
        }
        catch (Exception ex)
        {
            NLogger.Warn(@"Encoding not implemented:" + ex.Message, nameof(BrailleDocumentService), 266);

            return Encoding.Default;
        }
    }

    /// <summary>
    /// Gets the default folder path for open/save dialogs.
    /// Uses settings if available, otherwise falls back to Documents folder.
    /// </summary>
    /// <returns>The path to the default folder.</returns>
    private string GetDefaultFolderPath()
    {
        // A stored folder that no longer exists falls back to the user's Documents folder.
        var settingsPath = _applicationSettingsService.GetLastUsedDirectory();
        
        if (!string.IsNullOrEmpty(settingsPath) && Directory.Exists(settingsPath))
        {
            return settingsPath;
        }

        return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
    }

    /// <summary>
    /// Updates the default folder path in application settings based on the selected file path.
    /// </summary>
    /// <param name="filePath">The selected file path.</param>
    private void UpdateDefaultFolderPath(string filePath)
    {
        if (!string.IsNullOrEmpty(filePath))
        {
            var directory = Path.GetDirectoryName(filePath);
            _applicationSettingsService.SetLastUsedDirectory(directory);
        }
    }

    private async Task ExportCallback(CancellationToken cancellationToken)
    {
        var translator = _translatorManager.GetBrailleTranslator(_applicationSettingsService.GetPreferredTranslatorId());
        // A missing table or missing export data returns without writing anything or showing a
        // toast.
        if (translator is null || _exportData is null)
        {
            return;
        }

        // FileMode.Create truncates an existing file, so a cancelled export leaves only the lines
        // translated so far.
        FileStream file = new(_exportData.FilePath, FileMode.Create);
        // ReadLine splits on CR, LF or CRLF and WriteLine appends Environment.NewLine, so "ab\ncd"
        // is written as two lines each ending in CRLF on Windows.
        using var reader = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(_exportData.Content)));
        using var writer = new StreamWriter(file, GetEncoding());

        try
        {
            // Cancellation is checked once per line; a cancel during ReadLineAsync throws and is
            // caught below.
            while (!cancellationToken.IsCancellationRequested)
            {
                var line = await reader.ReadLineAsync(cancellationToken);

                if (line is null)
                {
                    break;
                }

                // Export uses the table's back direction; import uses forward.
                var translatedBrailleAsAscii1252 = translator.Back(line, 0).Translated;

                await writer.WriteLineAsync(translatedBrailleAsAscii1252);
            }
        }
        catch (OperationCanceledException)
        {
            NLogger.Debug(@"Loop cancelled", nameof(BrailleDocumentService), 367);
        }
        finally
        {
            // Closing the writer flushes it and also closes the FileStream it wraps, which has no
            // using of its own.
            writer.Close();
            reader.Close();
            _exportData = null;

            ((IDialogService)_fileManagerDialogService).ShowToastMessage(
                cancellationToken.IsCancellationRequested
                    ? StringResources.ResourceString31()
                    : StringResources.ResourceString16(),
                string.Empty,
                ToastNotificationPriority.Default);
        }
    }
    
    private async Task ImportCallback(CancellationToken cancellationToken)
    {
        var translator = _translatorManager.GetBrailleTranslator(_applicationSettingsService.GetPreferredTranslatorId());
        if (translator is null || _importData is null)
        {
            return;
        }

        using FileStream file = new(_importData.SourcePath, FileMode.Open);

        var brailleContent = new StringBuilder();
        using StreamReader reader = new(file, GetEncoding(), true);

        try
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                var line = await reader.ReadLineAsync(cancellationToken);

                if (line is null)
                {
                    break;
                }

                var unicodeBraille = translator.Forward(line, 0).Translated;
                brailleContent.AppendLine(unicodeBraille);
            }
        }
        catch (OperationCanceledException)
        {
            NLogger.Debug(@"Loop cancelled", nameof(BrailleDocumentService), 311);
        }
        finally
        {
            reader.Close();

            // Runs in finally, so a cancelled import still returns the lines read so far, each
            // ending with Environment.NewLine.
            _importData.BrailleContent = brailleContent.ToString();
        }
    }
    #endregion
}
