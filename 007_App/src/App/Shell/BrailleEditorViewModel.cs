/*
 * Backs an editor screen for braille text: it loads a document file into NativeBrailleContent as
 * Unicode braille (BRF files are converted from ASCII braille), tracks cursor, read-only and dirty
 * state, and hands the text to the document repository to save, save as, open another file or
 * export. Find and replace run through a FindReplaceDialogViewModel dialog whose buttons are bound
 * to the private callbacks near the end of the class. Those callbacks share the search term, the
 * selection fields and the wrap state, and report each match through the FindMatchCallback event.
 * Loading a document or opening text starts a background license check, and a failed check sets
 * ForceClose.
 */
using System.IO;
using System.Resources;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using BrailleReaderLib.Models;
using BrailleReaderLib.Services.Interface;
using BrailleReaderLib.ViewModels;
using BrailleReaderLib.DataTransferObjects;
using BrailleReaderLib.Utils;
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.Resources;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using LicensingLib.Services.Interfaces;
using Windows.UI.Notifications;
using KeyBRF.Models;
using KeyBRF.Properties;
using KeyBRF.Resources.Strings;
using static BrailleReaderLib.ViewModels.FindReplaceDialogViewModel;

namespace App.Shell;

public sealed partial class BrailleEditorViewModel : NavigationAwareViewModel, ISupportBrailleEditor
{
    // Variables
    private readonly IFileManagerDialogService _fileManagerDialogService;
    /// <summary>
    /// Repository used to create empty documents, save, save as, pick and open, delete and export;
    /// every save method in this class passes it the current document together with the current
    /// text.
    /// </summary>
    private readonly IBrailleDocumentRepository2 _brailleContentFileService;
    private readonly ISettingsStore _settingsService;
    private readonly IFindService _findService;
    private readonly ILicensingManager _licensingManager;

    /// <summary>
    /// Set to true only by the license failure handler; nothing in this class reads it or sets it
    /// back to false.
    /// </summary>
    private bool _forceClose;
    public bool ForceClose
    {
        get => _forceClose;
        private set => _forceClose = value;
    }
    
    /// <summary>
    /// Receives the start index and the length of the text to select, both for a found match and
    /// for freshly inserted replacement text.
    /// </summary>
    private Action<int, int>? _findMatchCallback;
    public event Action<int, int> FindMatchCallback
    {
        add => _findMatchCallback += value;
        remove => _findMatchCallback -= value;
    }

    /// <summary>
    /// Wrap direction already announced to the user: when a search runs off the end and a wrapped
    /// match exists, the first attempt only shows a message and stores the direction here, and a
    /// second attempt in the same direction moves to the wrapped match.
    /// </summary>
    private SearchWrapState _continuousFindDirection;

    /// <summary>
    /// Last search term used; a different term resets the wrap state, and FindFrom and
    /// ReplaceAndFind refuse to run while it is null or empty.
    /// </summary>
    private string? _findTerm;
    /// <summary>
    /// Start of the current selection, and the point where a backward search begins (one character
    /// before it).
    /// </summary>
    private int _findSelectionStart;
    /// <summary>
    /// Added to the start to get the point where a forward search begins, so it acts as a selection
    /// length; Replace sets it to the length of the inserted text.
    /// </summary>
    private int _findSelectionEnd;
    /// <summary>
    /// Replacement text for single replacements; Replace inserts an empty string when this is null,
    /// which deletes the selected match.
    /// </summary>
    private string? _findReplaceAllTerm;
    
    /// <summary>
    /// True when the last replace-mode search selected a match that has not yet been replaced;
    /// ReplaceCurrent asks for confirmation only in this state.
    /// </summary>
    public bool IsReplacePending
    {
        get;
        private set;
    }

    /// <summary>
    /// True only while a replace writes NativeBrailleContent, that is during the setter and the
    /// change notification it raises.
    /// </summary>
    public bool IsReplacing
    {
        get;
        private set;
    }

    private BrailleDocument? _brailleDocument;

    /// <summary>
    /// Public field rather than a notifying property, so setting it raises no change event; the
    /// document load path sets it to true.
    /// </summary>
    public bool IsDirty;
    
    private int _cursorPosition;
    public int CursorPosition
    {
        get => _cursorPosition;
        set => RaiseAndSetIfChanged(ref _cursorPosition, value);
    }

    /// <summary>
    /// Editor text in Unicode braille; the save, export, find and replace methods all read and
    /// write this field.
    /// </summary>
    private string _nativeBrailleContent = string.Empty;
    public string NativeBrailleContent
    {
        get => _nativeBrailleContent;
        set => RaiseAndSetIfChanged(ref _nativeBrailleContent, value);
    }

    private bool _isReadOnly;
    public bool IsReadOnly
    {
        get => _isReadOnly;
        set => RaiseAndSetIfChanged(ref _isReadOnly, value);
    }

    public BrailleEditorViewModel(
        INavigationService navigationService,
        IFileManagerDialogService fileManagerDialogService,
        IBrailleDocumentRepository2 brailleContentFileService,
        ILicensingManager licensingManager,
        ISettingsStore settingsService,
        IFindService findService) : base(navigationService)
    {
        _licensingManager = licensingManager;
        _fileManagerDialogService = fileManagerDialogService;
        _brailleContentFileService = brailleContentFileService;
        _findService = findService;

        // A failed license check arrives through this event and sets ForceClose.
        _licensingManager.LicenseCheckFailedEvent += OnLicenseCheckFailedEventHandler;


        _settingsService = settingsService;
    }
  
    // Methods
    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        // Opened with a document: load it.
        // Otherwise check if a text parameter is there.
        if (navigationContext.NavigationParameters?[DocumentNavigationParameter.DOCUMENT] is BrailleDocument document)
        {
            _brailleDocument = document;
            LoadDocumentFromFile();
        }
        else if(navigationContext.NavigationParameters?[DocumentNavigationParameter.TEXT] is string text && text.Length > 0)
        {
            // Text opens into a new empty document and is marked dirty, so it is
            // treated as unsaved content.
            _brailleDocument = _brailleContentFileService.CreateEmptyDocument();
            NativeBrailleContent = text;
            CursorPosition = 0;
            IsReadOnly = false;
            IsDirty = true;
        
            // Runs the license check in the background without awaiting it, so opening the text
            // does not wait for the check.
            Task.Run(CheckLicense);
        }
    }
  
    public void GoBack()
    {
        _navigationService.NavigateBack(RegionType.Content);
    }

    /// <summary>
    /// Async void: callers cannot await it, so they continue before the delete and message in the
    /// FileNotFoundException branch have finished; every failure is caught here and ends with
    /// navigating back.
    /// </summary>
    private async void LoadDocumentFromFile()
    {
        if (_brailleDocument == null)
        {
            return;
        }

        // The license check starts in the background and is not awaited, so loading proceeds
        // whatever its outcome.
        Task.Run(RunLicenseCheck);
        try
        {
            var textValue = string.Empty;
            // A document with a null or empty path opens as empty, editable text without touching
            // the file system.
            if (!string.IsNullOrEmpty(_brailleDocument!.FilePath))
            {
                textValue = File.ReadAllText(_brailleDocument!.FilePath);

                // BRF holds ASCII braille; convert it into Unicode braille
                if (BrailleUtils.IsBrfDocument(_brailleDocument!.FilePath))
                {
                    textValue = BrailleUtils.AsciiBrailleToUnicodeBraille(textValue);
                }
                else if (_brailleDocument!.FilePath.EndsWith(".brl", StringComparison.OrdinalIgnoreCase))
                {
                    throw new NotSupportedException();
                }
            }

            IsReadOnly = false;
            // Normalizes every line ending to the platform newline, so later find and replace
            // indices refer to this normalized text.
            NativeBrailleContent = textValue.ReplaceLineEndings();
            // Restores the cursor saved in the document, which SetCursor keeps up to date.
            CursorPosition = _brailleDocument!.CursorPosition;
            IsDirty = true;
        }
        catch (FileNotFoundException)
        {
            NativeBrailleContent = string.Empty;
            NLogger.Debug("File is new, or wasn't in an unicode file format of any kind; no need to import: " +
                          _brailleDocument!.FilePath, Strings.ViewModelMarker, 165);
            // A document whose file cannot be found is removed from the repository before the
            // blank-page message is shown and the editor navigates back.
            await _brailleContentFileService.DeleteAsync(_brailleDocument!);
            _fileManagerDialogService.ShowGenericMessageBox(
                string.Format(Strings.BlankPageLoaded,
                    Strings.BLANK_PAGE_FILENAME + _brailleDocument!.FilePath));
            GoBack();
        }
        catch (Exception ex)
        {
            // Any other failure, a .brl file among them, is logged and the editor navigates back.
            NLogger.Error("Could not load the document: " + _brailleDocument!.FilePath, ex, Strings.ViewModelMarker, 166);
            GoBack();
        }
    }

    public async Task SaveAndCreateNewAsync()
    {
        if (_brailleDocument == null)
        {
            return;
        }

        // After a successful save, a new empty document is loaded in place of the saved one. A
        // failed save leaves everything unchanged.
        if (await _brailleContentFileService.SaveAsync(_brailleDocument, _nativeBrailleContent))
        {
            IsDirty = false;
            // The fresh document goes through LoadDocumentFromFile like a picked file, so what
            // shows depends on the path the repository gives it.
            _brailleDocument = _brailleContentFileService.CreateEmptyDocument();
            LoadDocumentFromFile();
        }
    }

    public async Task OpenDocumentAsync()
    {
        if (_brailleDocument == null)
        {
            return;
        }

        // The current text is saved first; if the save fails the picker is never shown and the
        // current document stays open.
        if (!await _brailleContentFileService.SaveAsync(_brailleDocument, _nativeBrailleContent))
        {
            return;
        }

        // A null result, such as a cancelled picker, keeps the current document, which has already
        // been saved.
        var document = await _brailleContentFileService.PickAndOpenDocumentAsync();
        if (document != null)
        {
            IsDirty = false;
            _brailleDocument = document;
            LoadDocumentFromFile();
        }
    }

    public async Task SaveAndCloseAsync()
    {
        if (_brailleDocument == null)
        {
            return;
        }

        // Navigates back only when the save succeeded; a failed save keeps the editor open with
        // its text.
        if (await _brailleContentFileService.SaveAsync(_brailleDocument, _nativeBrailleContent))
        {
            IsDirty = false;
            GoBack();
        }
    }

    public async Task<bool> SaveDocumentAsync()
    {
        NLogger.Debug(Strings.LifeCycleEvent, Strings.ViewModelMarker, 232);
        if (_brailleDocument == null)
        {
            // Having no document counts as a successful save, while SaveToFileAsync answers false in
            // the same case.
            return true;
        }

        // The result comes straight from the repository, so callers can tell a failed save from a
        // successful one.
        return await _brailleContentFileService.SaveAsync(_brailleDocument, _nativeBrailleContent);
    }

    public async Task<bool> SaveToFileAsync()
    {
        if (_brailleDocument == null)
        {
            return false;
        }

        return await _brailleContentFileService.SaveToFileAsync(_brailleDocument, _nativeBrailleContent);
    }

    public async Task<bool> SaveAsAsync()
    {
        if (_brailleDocument == null)
        {
            return false;
        }

        var (success, fileName) = await _brailleContentFileService.SaveAsAsync(
            _brailleDocument, _nativeBrailleContent);

        if (success)
        {
            // On success the document keeps the name returned by the repository for later saves; a
            // failed save as leaves FileName unchanged.
            _brailleDocument.FileName = fileName;
            NLogger.Info(Strings.FileLoaded + fileName, Strings.ViewModelMarker, 255);
        }

        return success;
    }

    public void Export()
    {
        // Text with 8-dot braille needs an explicit yes before export, and a translation table
        // must be selected; both steps happen even when no document is loaded.
        if (BrailleUtils.ContainsBrailleOn8Dots(_nativeBrailleContent))
        {
            var overrideFileConfirmation = _fileManagerDialogService.ShowYesNoDialog(Strings.Warning, Strings.BrailleOn8DotWarning);

            if (!overrideFileConfirmation)
            {
                return;
            }
        }
        if (!_brailleContentFileService.SelectTranslationTable())
        {
            return;
        }
        // Without a loaded document, export silently does nothing after the confirmation and table
        // steps.
        if (_brailleDocument != null)
        {
            _brailleContentFileService.Export(_brailleDocument, _nativeBrailleContent);
        }
    }

    public void ShowMessage()
    {
        _fileManagerDialogService.ShowGenericMessageBox(FilemanagerResources.NotImplementedWarningMessage);
    }

    /// <summary>
    /// Opens the Find dialog bound to FindNextCallback and FindPreviousCallback; with selected text
    /// the dialog opens in the full Find state with that text filled in, otherwise in the collapsed
    /// state. The selection bounds are stored first so the first search starts from them.
    /// </summary>
    public void ShowFindDialog(string? findSelectedText, int start, int end)
    {
        _findSelectionStart = start;
        _findSelectionEnd = end;
        var shouldAutoFillFindText = !string.IsNullOrEmpty(findSelectedText);
        var navigationParameters = new NavigationParameters
        {
            { WindowTitleParam, BrailleReaderLib.Resources.Strings.Strings.Find },
            { StateParam, shouldAutoFillFindText ? FindReplaceState.Find : FindReplaceState.CollapsedFind },
            { FindNextCommandParam, new DelegateCommand(FindNextCallback) },
            { FindPreviousCommandParam, new DelegateCommand(FindPreviousCallback) },
        };
        if (shouldAutoFillFindText)
        {
            navigationParameters.Add(SelectionTextParam, findSelectedText!);
        }

        _fileManagerDialogService.ShowDialog(typeof(FindReplaceDialogViewModel), BrailleReaderLib.Resources.Strings.Strings.Find, navigationParameters);
    }
    
    /// <summary>
    /// Repeats the last search from a new selection without opening the dialog;
    /// shouldPerformPageWrap chooses the direction, true meaning forward.
    /// </summary>
    public void FindFrom(bool shouldPerformPageWrap, int start, int end)
    {
        if (string.IsNullOrEmpty(_findTerm))
        {
            _fileManagerDialogService.ShowGenericMessageBox(BrailleReaderLib.Resources.Strings.Strings
                .FindNoActiveSearchTerm);
            return;
        }

        _findSelectionStart = start;
        _findSelectionEnd = end;
        PerformFindInNextBlock(_findTerm, shouldPerformPageWrap);
    }

    public void FindNext(string findSelectedText)
    {
        PerformFindInNextBlock(findSelectedText, true);
    }

    public void FindPrevious(string findSelectedText)
    {
        PerformFindInNextBlock(findSelectedText, false);
    }

    /// <summary>
    /// Returns true only when a match was reported through the callback. It is the shared search
    /// step for find and replace, and its result becomes IsReplacePending in the replace paths.
    /// </summary>
    private bool PerformFindInNextBlock(string searchTerm, bool searchForward)
    {
        if (string.IsNullOrEmpty(searchTerm))
        {
            return false;
        }

        // New search term, reset continuous find direction.
        if (!string.Equals(searchTerm, _findTerm, StringComparison.Ordinal))
        {
            _continuousFindDirection = SearchWrapState.Neither;
            _findTerm = searchTerm;
        }

        var document = NativeBrailleContent;
        // Forward search starts after the selection, backward search one character before its
        // start; for example start 10 and end 2 give a forward start of 12 and a backward start of
        // 9.
        var foundMatch = searchForward
            ? _findService.FindNext(document, searchTerm, _findSelectionStart + _findSelectionEnd)
            : _findService.FindPrevious(document, searchTerm, _findSelectionStart - 1);

        // If we've found a match, update our state, call the callback and we're done.
        if (foundMatch != null)
        {
            _continuousFindDirection = SearchWrapState.Neither;

            // Callback
            _findMatchCallback?.Invoke(foundMatch.Value.Index, foundMatch.Value.Length);
            return true;
        }

        // Without a match in the requested direction, the search is retried from the opposite end
        // of the text, index 0 going forward or the last index going backward.
        var foundMatchUsingPageWrap = searchForward
            ? _findService.FindNext(document, searchTerm, 0)
            : _findService.FindPrevious(document, searchTerm, document.Length - 1);

        if (foundMatchUsingPageWrap == null)
        {
            _continuousFindDirection = SearchWrapState.Neither;
            _fileManagerDialogService.ShowGenericMessageBox(string.Format(BrailleReaderLib.Resources.Strings.Strings.FindNoMatch, searchTerm));
            return false;
        }

        // If we found a match using page wrap in the same direction as before, call the callback. Otherwise set our continuous find direction and show the message.
        var findDirectionUsingPageWrap = searchForward ? SearchWrapState.Forward : SearchWrapState.Backward;
        // Example: searching forward from the end finds nothing ahead but finds the term at index
        // 3 after wrapping; the first call shows the end-of-file message and stores Forward, and
        // the next forward call with the same term selects index 3.
        if (_continuousFindDirection == findDirectionUsingPageWrap)
        {
            _continuousFindDirection = SearchWrapState.Neither;
            // Callback
            _findMatchCallback?.Invoke(foundMatchUsingPageWrap.Value.Index, foundMatchUsingPageWrap.Value.Length);
            return true;
        }

        _continuousFindDirection = findDirectionUsingPageWrap;
        _fileManagerDialogService.ShowGenericMessageBox(searchForward ? BrailleReaderLib.Resources.Strings.Strings.FindEndOfFile : BrailleReaderLib.Resources.Strings.Strings.FindBeginningOfFile);
        return false;
    }

    /// <summary>
    /// Clears the search term, the replacement, the pending flag and the wrap state, so the next
    /// find or replace starts fresh; the selection fields are kept.
    /// </summary>
    private void ResetReplaceState()
    {
        _findTerm = null;
        _findReplaceAllTerm = null;
        IsReplacePending = false;
        _continuousFindDirection = SearchWrapState.Neither;
    }

    /// <summary>
    /// The second argument is a length, not an end index. Example: text "abcdef", start 2, length 2
    /// and replacement "X" give "abXef", and the callback selects index 2 with length 1. Indices
    /// outside the text make the range slicing throw ArgumentOutOfRangeException.
    /// </summary>
    private void Replace(int selectionStart, int selectionLength)
    {
        var document = NativeBrailleContent;
        var replaceString = _findReplaceAllTerm ?? string.Empty;
        IsReplacing = true;
        NativeBrailleContent =
            document[..selectionStart] + replaceString + document[(selectionStart + selectionLength)..];
        IsReplacing = false;
        _findSelectionStart = selectionStart;
        // The selection becomes the inserted text, so the next forward search starts right after
        // it and does not find the term again inside the replacement.
        _findSelectionEnd = replaceString.Length;
        _findMatchCallback?.Invoke(selectionStart, replaceString.Length);
    }

    /// <summary>
    /// With a match pending, yes replaces it, no reopens the Replace dialog with the stored
    /// replacement filled in, and cancel or closing the dialog clears all replace state; with
    /// nothing pending only the dialog opens.
    /// </summary>
    public void ReplaceCurrent(string? selectedText, int start, int end)
    {
        if (IsReplacePending)
        {
            switch (_fileManagerDialogService.ShowYesNoCancelDialog(BrailleReaderLib.Resources.Strings.Strings.ReplaceConfirmation, BrailleReaderLib.Resources.Strings.Strings.Replace))
            {
                case MessageBoxResult.Yes:
                    // The end argument is passed to Replace as the selection length.
                    Replace(start, end);
                    IsReplacePending = false;
                    return;
                case MessageBoxResult.No:
                    ShowReplaceDialog(selectedText, start, end, _findReplaceAllTerm);
                    return;
                case MessageBoxResult.Cancel:
                default:
                    ResetReplaceState();
                    return;
            }
        }
        ShowReplaceDialog(selectedText, start, end, null);
    }

    public void ReplaceAndFind(bool shouldPerformPageWrap, int start, int end)
    {
        if (string.IsNullOrEmpty(_findTerm))
        {
            _fileManagerDialogService.ShowGenericMessageBox(BrailleReaderLib.Resources.Strings.Strings
                .FindNoActiveSearchTerm);
            return;
        }

        Replace(start, end);
        // The match is replaced first and the next match is then searched from the inserted text;
        // the search result decides whether a new replacement is pending.
        IsReplacePending = PerformFindInNextBlock(_findTerm, shouldPerformPageWrap);
    }

    /// <summary>
    /// Replaces every occurrence in one call to the find service while a please-wait dialog is
    /// shown; ReplaceAll does not update the stored term, the stored replacement or the selection.
    /// </summary>
    private void ReplaceAll(string searchTerm, string replaceTerm)
    {
        if (string.IsNullOrEmpty(searchTerm))
        {
            _fileManagerDialogService.ShowGenericMessageBox(BrailleReaderLib.Resources.Strings.Strings
                .FindNoActiveSearchTerm);
            return;
        }

        _fileManagerDialogService.ShowPleaseWaitDialog(CommonLib.Resources.strings.PleaseWait,
            async () =>
            {
                if (Application.Current != null)
                {
                    // Yields at Background priority, below WPF rendering, so the wait dialog can
                    // appear before the work; the Application.Current check skips the yield when
                    // no WPF application is running.
                    await Dispatcher.Yield(DispatcherPriority.Background);
                }

                IsReplacing = true;
                try
                {
                    NativeBrailleContent =
                        _findService.ReplaceAll(NativeBrailleContent, searchTerm, replaceTerm);
                    if (Application.Current != null)
                    {
                        // Yields at ContextIdle so work queued by the text change, at higher
                        // priority, can run before the wait dialog closes.
                        await Dispatcher.Yield(DispatcherPriority.ContextIdle);
                    }
                }
                finally
                {
                    IsReplacing = false;
                    IsReplacePending = false;
                }
            });
    }

    /// <summary>
    /// A replace-mode find: it stores the replacement and selects the next match without changing
    /// the text, and marks a replacement as pending only when a match was reported.
    /// </summary>
    private void ReplaceCommandCallback(string searchTerm, string replaceTerm, bool shouldPerformPageWrap)
    {
        if (string.IsNullOrEmpty(searchTerm))
        {
            _fileManagerDialogService.ShowGenericMessageBox(BrailleReaderLib.Resources.Strings.Strings
                .FindNoActiveSearchTerm);
            return;
        }

        _findReplaceAllTerm = replaceTerm;
        IsReplacePending = PerformFindInNextBlock(searchTerm, shouldPerformPageWrap);
    }

    /// <summary>
    /// Stores both terms and then replaces the current selection using the stored start and length,
    /// so it depends on an earlier search or Replace having set those fields.
    /// </summary>
    private void ReplaceAndFindCommandCallback(string searchTerm, string replaceTerm, bool shouldPerformPageWrap)
    {
        _findTerm = searchTerm;
        _findReplaceAllTerm = replaceTerm;
        ReplaceAndFind(shouldPerformPageWrap, _findSelectionStart, _findSelectionEnd);
    }

    /// <summary>
    /// Binds all replace commands of the dialog; selected text chooses the full Replace state and
    /// fills the find field, and a non-empty replacement is passed on so a reopened dialog keeps
    /// it.
    /// </summary>
    public void ShowReplaceDialog(string? findSelectedText, int start, int end, string? replaceText)
    {
        _findSelectionStart = start;
        _findSelectionEnd = end;
        var shouldAutoFillFindText = !string.IsNullOrEmpty(findSelectedText);
        var navigationParameters = new NavigationParameters
        {
            { WindowTitleParam, BrailleReaderLib.Resources.Strings.Strings.Replace },
            { StateParam, shouldAutoFillFindText ? FindReplaceState.Replace : FindReplaceState.CollapsedReplace },
            { FindNextCommandParam, new DelegateCommand(ReplaceNextCallback) },
            { FindPreviousCommandParam, new DelegateCommand(ReplacePreviousCallback) },
            { ReplaceAndFindNextCommandParam, new DelegateCommand(ReplaceAndFindNextCallback) },
            { ReplaceAndFindPreviousCommandParam, new DelegateCommand(ReplaceAndFindPreviousCallback) },
            { ReplaceAllCommandParam, new DelegateCommand(ReplaceAllCallback) },
        };
        if (shouldAutoFillFindText)
        {
            navigationParameters.Add(SelectionTextParam, findSelectedText!);
        }
        if (!string.IsNullOrEmpty(replaceText))
        {
            navigationParameters.Add(ReplaceTextParam, replaceText);
        }

        _fileManagerDialogService.ShowDialog(typeof(FindReplaceDialogViewModel), BrailleReaderLib.Resources.Strings.Strings.Replace, navigationParameters);
    }

    /// <summary>
    /// Only ConfirmDelete is handled, by flipping the shared Settings instance; any other setting
    /// type is ignored.
    /// </summary>
    public void ToggleSetting(SettingType settingType)
    {
        switch (settingType)
        {
            case SettingType.ConfirmDelete:
                Settings.GetInstance().ConfirmDelete = !Settings.GetInstance().ConfirmDelete;
                break;
        }
    }

    public void SetPreferredEncoding(string encoding)
    {
        _settingsService.PreferredEncoding = encoding;
    }

    /// <summary>
    /// The answer comes only from the callback passed as the fourth argument, which sets the result
    /// to false; the value ShowYesNoDialog returns is ignored, so without that callback the result
    /// stays true.
    /// </summary>
    public bool ConfirmDiscardChanges()
    {
        var confirmed = true;
        _fileManagerDialogService.ShowYesNoDialog(Strings.InformationTitle, Strings.ConfirmationChangeMessage, 
                    null, () => confirmed = false);

        return confirmed;
    }
    
    /// <summary>
    /// The position goes into the document rather than the CursorPosition property, so the next
    /// load of this document restores it; without a document the call does nothing.
    /// </summary>
    public void SetCursor(int cursorPos)
    {
        if (_brailleDocument == null)
        {
            return;
        }

        _brailleDocument.CursorPosition = cursorPos;
    }

    /// <summary>
    /// Flips read-only mode and shows a toast describing the new mode.
    /// </summary>
    public void ToggleReadOnly()
    {
        IsReadOnly = !IsReadOnly;

        _fileManagerDialogService.ShowToastMessage(IsReadOnly ? Strings.ToastMessageCursorKeysDisabled : Strings.ToastMessageEditModeEnabled, string.Empty, ToastNotificationPriority.Default);

    }
 
    /// <summary>
    /// Runs on whatever thread raises the license event and only sets ForceClose.
    /// </summary>
    private void OnLicenseCheckFailedEventHandler(object? sender, EventArgs e)
    {
        ForceClose = true;
    }
 

    private void CheckLicense()
    {
        _licensingManager.DoLicenseCheck(false);
    }

    private void RunLicenseCheck()
    {
        _licensingManager.DoLicenseCheck(false);
    }

    
    /// <summary>
    /// Find callbacks tolerate a null or non-FindReplaceTerms argument: the empty term makes the
    /// search return false without any message.
    /// </summary>
    private void FindNextCallback(object? findData)
    {
        FindNext((findData as FindReplaceTerms)?.FindText ?? string.Empty);
    }

    private void FindPreviousCallback(object? findData)
    {
        FindPrevious((findData as FindReplaceTerms)?.FindText ?? string.Empty);
    }

    private void ReplaceNextCallback(object? replaceData)
    {
        // The replace callbacks require a FindReplaceTerms argument; any other type throws
        // InvalidCastException and null throws NullReferenceException when its properties are
        // read.
        var replaceTerms = (FindReplaceTerms)replaceData!;
        ReplaceCommandCallback(replaceTerms.FindText, replaceTerms.ReplaceText, true);
    }

    private void ReplacePreviousCallback(object? replaceData)
    {
        var replaceTerms = (FindReplaceTerms)replaceData!;
        ReplaceCommandCallback(replaceTerms.FindText, replaceTerms.ReplaceText, false);
    }

    private void ReplaceAndFindNextCallback(object? replaceData)
    {
        var replaceTerms = (FindReplaceTerms)replaceData!;
        ReplaceAndFindCommandCallback(replaceTerms.FindText, replaceTerms.ReplaceText, true);
    }

    private void ReplaceAndFindPreviousCallback(object? replaceData)
    {
        var replaceTerms = (FindReplaceTerms)replaceData!;
        ReplaceAndFindCommandCallback(replaceTerms.FindText, replaceTerms.ReplaceText, false);
    }

    private void ReplaceAllCallback(object? replaceData)
    {
        var replaceTerms = (FindReplaceTerms)replaceData!;
        // Unlike single replacements, replace all takes both terms directly from the dialog
        // arguments.
        ReplaceAll(replaceTerms.FindText, replaceTerms.ReplaceText);
    }
}
