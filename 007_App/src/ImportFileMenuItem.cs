/*
 * Imports a user-chosen file into the braille editor. TriggerItem opens a file picker at the
 * folder from GetDefaultPath and records the chosen file's folder. It then asks the repository to
 * select a translation table and to read the file. Unsupported characters are stripped from the
 * braille content, which is sent to the editor as a string. The settings store keeps the last-used
 * folder between uses.
 */
using App.Shell;
using BrailleReaderLib.Helpers;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using KeyBRF.Models;

public sealed class ImportFileMenuItem : AbstractBaseMenuItemViewModel
{
    private readonly IFileManagerDialogService _dialogService;
    private readonly INavigationService _navigationService;
    private readonly IBrailleDocumentRepository2 _importDataService;
    private readonly ISettingsStore _localSettingsService;

    public ImportFileMenuItem(IFileManagerDialogService dialogService, INavigationService navigationService, IBrailleDocumentRepository2 importDataService, ISettingsStore localSettingsService)
    {
        _navigationService = navigationService;
        _dialogService = dialogService;
        _importDataService = importDataService;
        _localSettingsService = localSettingsService;
        Title = new ReadableString(StringResources.ResourceString23());
    }

    public override async void TriggerItem()
    {
        string filePath = await _dialogService.ShowFilePickerDialog(GetDefaultPath(), StringResources.ResourceString38(), default, Title.DisplayString);
        // A null or empty path ends the action, and nothing is saved, read or opened.
        if (!string.IsNullOrEmpty(filePath))
        {
            // The folder is saved before the table choice, so it is remembered even if a later
            // step stops the import.
            SaveLastDocumentOpenedPath(filePath);
            // A false result skips reading and navigation entirely, as does a null result from
            // ReadImportData below.
            if (_importDataService.SelectTranslationTable())
            {
                ImportData? importData = _importDataService?.ReadImportData(filePath);
                if (importData != null)
                {
                    BrailleAndWhitespaceValidator brailleAndWhitespaceValidator = new BrailleAndWhitespaceValidator();
                    // The content is used as is unless the validator reports unsupported
                    // characters, and only then is a filtered copy made.
                    string newFilteredBrailleContent = importData.BrailleContent;
                    if (brailleAndWhitespaceValidator.ContainsUnsupportedCharacters(importData.BrailleContent))
                    {
                        newFilteredBrailleContent = brailleAndWhitespaceValidator.RemoveUnsupportedCharacters(importData.BrailleContent);
                    }
                    NavigationParameters brlNavigationParameters = new();
                    brlNavigationParameters.Add(CommonResources.Parameters.BrailleDocument, newFilteredBrailleContent);
                    _navigationService.NavigateTo(typeof(BrailleEditorViewModel), brlNavigationParameters);
                }
            }
        }
    }

    private string GetDefaultPath()
    {
        string lastOpenedDocumentPath = _localSettingsService.GetLastUsedDirectory();
        // A stored folder that no longer exists falls through to the Documents folder instead of
        // being offered as the start.
        if (!string.IsNullOrEmpty(lastOpenedDocumentPath) && Directory.Exists(lastOpenedDocumentPath))
        {
            return lastOpenedDocumentPath;
        }
        return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
    }

	private void SaveLastDocumentOpenedPath(string savePath)
	{
        if (string.IsNullOrEmpty(savePath))
            return;

        // Only the directory is stored: choosing C:\Docs\book.brf saves C:\Docs, which
        // GetDefaultPath offers next time if it still exists.
        _localSettingsService.SetLastUsedDirectory(Path.GetDirectoryName(savePath));
	}
}
