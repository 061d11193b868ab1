/*
 * Menu item for one stored braille document, titled with its file path. When triggered it first
 * checks that the file still exists. If it does, it stamps LastOpened, saves the record, refreshes
 * the checksum from the file and opens the editor. If not, it logs a warning, deletes the record,
 * shows a message and raises DocumentChanged. One repository saves and deletes records, and the
 * other refreshes checksums and raises the change event.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using App.Shell;
using BrailleReaderLib.Models;
using BrailleReaderLib.Services.Interface;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;

public sealed class OpenDocumentMenuItem : AbstractBaseMenuItemViewModel
{
    private readonly INavigationService _navigationService;
    private readonly IBrailleDocumentRepository _brailleDocumentRepository;
    private readonly IBrailleDocumentRepository2 _currentDocumentRepository;
    private readonly IFileManagerDialogService _dialogService;
    private readonly BrailleDocument _document;

    public OpenDocumentMenuItem(
        BrailleDocument document,
        INavigationService navigationService,
        IBrailleDocumentRepository brailleDocumentRepository,
        IBrailleDocumentRepository2 currentDocumentRepository,
        IFileManagerDialogService dialogService
    )
    {
        _document = document;
        _navigationService = navigationService;
        _brailleDocumentRepository = brailleDocumentRepository;
        _currentDocumentRepository = currentDocumentRepository;
        _dialogService = dialogService;
        Title = new ReadableString(_document.FilePath);
    }

    /// <summary>
    /// Read-only pass-through to the wrapped document's id; nothing in this class changes it.
    /// </summary>
    public int DocumentId => _document.DocumentId;

    /// <summary>
    /// As an async void method, callers cannot await its completion, and an exception from an
    /// awaited call is not returned to them.
    /// </summary>
    public override async void TriggerItem()
    {
        // File.Exists also returns false for a null or empty path or one the process cannot
        // access, so such documents take the missing-file path too.
        if (!File.Exists(_document.FilePath))
        {
            await HandleMissingFile();
            return;
        }
        // The timestamp is saved before UpdateChecksumFromFile and navigation, so the stored record is updated
        // before the editor opens it.
        _document.LastOpened = DateTime.Now;
        await _brailleDocumentRepository.UpdateDocumentAsync(_document);
        // Runs only after the record update has been awaited.
        _currentDocumentRepository.UpdateChecksumFromFile(_document);
        _navigationService.NavigateTo(
            typeof(BrailleEditorViewModel),
            navigationParameters: new NavigationParameters()
            {
                { ResourceStringLoader.GetString(-1811927919), _document },
            },
            navType: NavigationType.OverrideTargetPortionsAccordingToTargetFunctionalities
        );
    }

    /// <summary>
    /// Steps run in order: log the path, delete the record, tell the user, then raise
    /// DocumentChanged for the document.
    /// </summary>
    private async Task HandleMissingFile()
    {
        // The message is a prefix, the path and a suffix, all concatenated. The second argument is
        // a separate resource string.
        NLogger.Warn(
            ResourceStringLoader.GetString(-1811927005) +
                _document.FilePath +
                ResourceStringLoader.GetString(-1811927025),
            ResourceStringLoader.GetString(-1811926036)
        );
        await _brailleDocumentRepository.DeleteDocumentAsync(_document);
        // ResourceString20 is used as a format string with one argument, the prefixed path. If it
        // holds no {0}, the path is not shown. If it references {1} or higher, string.Format
        // throws FormatException.
        _dialogService.ShowGenericMessageBox(
            string.Format(
                StringResources.ResourceString20(),
                ResourceStringLoader.GetString(-1811927440) +
                    _document.FilePath
            )
        );
        // Raised only after the delete has been awaited and the message box call has returned.
        _currentDocumentRepository.RaiseDocumentChanged(_document);
    }
}
