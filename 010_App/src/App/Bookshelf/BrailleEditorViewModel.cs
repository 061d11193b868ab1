/*
 * Drives a braille document editor. On navigation it takes a Book from the parameters and picks a
 * path: the reload parameter if one is given, otherwise the book's first non-blank location URL.
 * It opens that path through the document service and gives the view the text as Unicode braille,
 * plus a cursor position. The find/replace dialog gets delegate commands that call back into Find.
 * Find searches through the find service and reports each hit with SelectionChanged. _findString,
 * _findFrom, _findTo and _findOperationState carry state from one search to the next. CloseAsync
 * hands the current text back to the service, then shows a where-am-I dialog and navigates back.
 */
using System;
using System.IO;
using System.Linq;
using System.Media;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using BrailleReaderLib.Models;
using BrailleReaderLib.Services.Interface;
using BrailleReaderLib.Utils;
using BrailleReaderLib.ViewModels;
using CommonLib.Models;
using CommonLib.Models.Navigations.Regions;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using CommonLib.Helpers;
using CommonLib.Resources;
using BrailleReaderLib.DataTransferObjects;

namespace App.Bookshelf
{
	/// <summary>
	/// The same dialog service instance goes to the base class and is also kept in
	/// _fileManagerDialogService.
	/// </summary>
	public sealed class BrailleEditorViewModel(
		INavigationService navigationService,
		IFileManagerDialogService dialogService,
		IBrailleDocumentService brailleDocumentService,
		IFindService findService)
		: BaseBookViewModel(navigationService, dialogService), ISupportBrailleEditor
	{
		/// <summary>
		/// The parameters the editor is opened with: the book, and the file to open in place of
		/// its own.
		/// </summary>
		public const string SpecialParameterBookmark = nameof(SpecialParameterBookmark);

		/// <summary>
		/// Optional navigation parameter holding a path string; when it is present, that file is
		/// opened instead of the book's first location URL.
		/// </summary>
		public const string SPECIAL_REQUEST_RELOAD_DOCUMENT_PATH = nameof(SPECIAL_REQUEST_RELOAD_DOCUMENT_PATH);

		/// <summary>
		/// These keys are taken from FindReplaceDialogViewModel, so the editor and the dialog read
		/// and write the same parameter names.
		/// </summary>
		private const string SPECIAL_PARAMETER_ACTIVE_MODE = FindReplaceDialogViewModel.WindowTitleParam;

		private const string SPECIAL_PARAMETER_FIND_REPLACE_STATE = FindReplaceDialogViewModel.StateParam;

		private const string SPECIAL_PARAMETER_FIND_STRING = FindReplaceDialogViewModel.SelectionTextParam;

		private const string SPECIAL_DELEGATE_PARAMETER_FIND_NEXT = FindReplaceDialogViewModel.FindNextCommandParam;

		private const string SPECIAL_DELEGATE_PARAMETER_FIND_PREVIOUS = FindReplaceDialogViewModel.FindPreviousCommandParam;

		private readonly IBrailleDocumentService _brailleDocumentService = brailleDocumentService;
		private readonly IFileManagerDialogService _fileManagerDialogService = dialogService;
		private readonly IFindService _findService = findService;
		/// <summary>
		/// Records whether the last search already wrapped around, and in which direction. It is
		/// reset to None on a new term, on a direct hit and when nothing is found.
		/// </summary>
		private FindOperationState _findOperationState;

		private DelegateCommand _setReadModeCommand = null!;
		private int _cursorPosition;
		private string _documentPath = string.Empty;
		private BrailleDocument? _brailleDocument;
		private string _findString = string.Empty;
		/// <summary>
		/// Set by the dialog and by RepeatFind. A forward search starts at _findTo + _findFrom and
		/// a backward one at _findFrom - 1; for example, findFrom 10 and findTo 3 give 13 and 9.
		/// </summary>
		private int _findFrom;
		private int _findTo;
		private string _nativeBrailleContent = string.Empty;
		private bool _isReadOnly = true;

		public DelegateCommand SetReadModeCommand
		{
			get => _setReadModeCommand;
			set => _setReadModeCommand = value;
		}

		public int CursorPosition
		{
			get => _cursorPosition;
			set => RaiseAndSetIfChanged(ref _cursorPosition, value);
		}

		public string NativeBrailleContent
		{
			get => _nativeBrailleContent;
			set => RaiseAndSetIfChanged(ref _nativeBrailleContent, value);
		}

		public bool IsReadOnly
		{
			get => _isReadOnly;
			set => RaiseAndSetIfChanged(ref _isReadOnly, value);
		}

		/// <summary>
		/// Becomes true only after Find has run with non-empty text, because _findString is
		/// assigned nowhere else.
		/// </summary>
		public bool IsSearchActive => !string.IsNullOrEmpty(_findString);

		/// <summary>
		/// Carries the index and length of the match, for the view to select.
		/// </summary>
		public event Action<int, int>? SelectionChanged;

		public override async void OnNavigatedTo(NavigationContext navigationContext)
		{
			// Navigation goes ahead only with a Book that has at least one non-blank location URL;
			// otherwise the editor beeps and returns to the previous page of the main region.
			if (navigationContext.NavigationParameters?[SpecialParameterBookmark] is not Book book || string.IsNullOrWhiteSpace(book.LocationsList.FirstOrDefault(location => !string.IsNullOrWhiteSpace(location.Url))?.Url))
			{
				NLogger.Error("Cannot open document - no bookmark available", null, "OnNavigatedTo", 96);
				SystemSounds.Beep.Play();
				_navigationService.NavigateBack(RegionType.Main);
				return;
			}

			CurrentBook = book;
			path = book.Id;
			// The null-forgiving operator rests on the check above, which proved that such a
			// location exists.
			title = book.LocationsList.FirstOrDefault(location => !string.IsNullOrWhiteSpace(location.Url))!.Url;

			if (navigationContext.NavigationParameters?[SPECIAL_REQUEST_RELOAD_DOCUMENT_PATH] is string documentPath)
			{
				_documentPath = documentPath;
			}
			else
			{
				_documentPath = title;
			}

			await LoadDocumentAsync();
		}

		public async Task LoadDocumentAsync()
		{
			// Assigning the result replaces any earlier document. The content is read again from
			// disk on every load.
			_brailleDocument = await _brailleDocumentService.OpenDocument(_documentPath);

			string content = string.Empty;
			// When no document or no file path comes back, the content stays an empty string.
			if (!string.IsNullOrEmpty(_brailleDocument?.FilePath))
			{
				content = File.ReadAllText(_brailleDocument.FilePath);
				// BRF files hold ASCII braille; they are converted so that the editor always shows
				// Unicode braille cells.
				if (BrailleUtils.IsBrfDocument(_brailleDocument.FilePath))
				{
					content = BrailleUtils.AsciiBrailleToUnicodeBraille(content);
				}
			}

			SetTitle(CurrentBook.Title);
			CursorPosition = _brailleDocument!.CursorPosition;
			// ReplaceLineEndings turns every line break into Environment.NewLine before the text
			// reaches the view.
			NativeBrailleContent = content.ReplaceLineEndings();
		}

		/// <summary>
		/// Updates only the document model, not CursorPosition, so no change notification is
		/// raised.
		/// </summary>
		public void SetCursorPosition(int position)
		{
			if (_brailleDocument is not null)
			{
				_brailleDocument.CursorPosition = position;
			}
		}

		/// <summary>
		/// The document is closed with the current content before the dialog appears and before
		/// navigating back, so the saved state comes first.
		/// </summary>
		public async Task CloseAsync()
		{
			if (_brailleDocument is not null && _brailleDocumentService is not null)
			{
				await _brailleDocumentService.CloseDocumentAsync(_brailleDocument, _nativeBrailleContent);
			}

			OpenWhereAmIDialog();
			SetTitle(string.Empty);
			_navigationService.NavigateBack(RegionType.Main);
		}

		public void NoOperation()
		{
		}

		private void OpenWhereAmIDialog()
		{
			// The cursor's character offset becomes the dialog's position, or 0 when no document
			// is open.
			double pageNumber = _brailleDocument?.CursorPosition ?? 0;
			ShowWhereAmIDialog(pageNumber);
		}

		public void ShowFindReplaceDialog(string? text, int findFrom, int findTo)
		{
			_findFrom = findFrom;
			_findTo = findTo;

			bool useSelectedText = !string.IsNullOrEmpty(text);
			// Selected text takes priority over the previous search term. Only a selection opens
			// the dialog in FindNextOrFindPrevious mode.
			string initialSearch = useSelectedText ? text! : _findString ?? string.Empty;

			bool hasSearch = !string.IsNullOrEmpty(initialSearch);

			string findText = initialSearch;

			NavigationParameters navigationParameters = new NavigationParameters
			{
				{ SPECIAL_PARAMETER_ACTIVE_MODE, UiStrings.DocumentEditionMode() },
				{ SPECIAL_PARAMETER_FIND_REPLACE_STATE, useSelectedText ? FindReplaceState.FindNextOrFindPrevious : FindReplaceState.FindOnly },
				{ SPECIAL_DELEGATE_PARAMETER_FIND_NEXT, new DelegateCommand(OnFindNextExecuted) },
				{ SPECIAL_DELEGATE_PARAMETER_FIND_PREVIOUS, new DelegateCommand(OnFindPreviousExecuted) }
			};

			// With no text to start from, the find-string key is left out, so the dialog opens
			// with no search text.
			if (hasSearch)
			{
				navigationParameters.Add(SPECIAL_PARAMETER_FIND_STRING, findText);
			}

			// The dialog task is discarded, so this method returns as soon as the dialog is shown.
			_ = _fileManagerDialogService.ShowDialog(typeof(FindReplaceDialogViewModel), UiStrings.DocumentEditionMode(), navigationParameters, SizeToContent.WidthAndHeight, WindowStartupLocation.CenterOwner);
		}

		/// <summary>
		/// Returns true only when a match was selected; a first wrap-around and a failed search
		/// both return false.
		/// </summary>
		private bool Find(string? findText, bool isForward)
		{
			if (string.IsNullOrEmpty(findText))
			{
				return false;
			}

			// A different term starts from a fresh state, so a wrap recorded for the old term does
			// not count.
			if (!string.Equals(findText, _findString, StringComparison.Ordinal))
			{
				_findOperationState = FindOperationState.None;
				_findString = findText;
			}

			string currentText = NativeBrailleContent;

			// Essayer dans la direction voulue
			var match = isForward
				? _findService.FindNext(currentText, findText, _findTo + _findFrom)
				: _findService.FindPrevious(currentText, findText, _findFrom - 1);

			if (match.HasValue)
			{
				_findOperationState = FindOperationState.None;
				SelectionChanged?.Invoke(match.Value.Index, match.Value.Length);
				return true;
			}

			// Wrap-around : continuer de l'autre extrémité
			match = isForward
				? _findService.FindNext(currentText, findText, 0)
				: _findService.FindPrevious(currentText, findText, currentText.Length - 1);

			// If the term occurs nowhere in the text, the user is told and the wrap state is
			// cleared.
			if (!match.HasValue)
			{
				_findOperationState = FindOperationState.None;
				_fileManagerDialogService.ShowGenericMessageBox(string.Format(BrailleReaderLib.Resources.Strings.Strings.FindNoMatch, findText));
				return false;
			}

			// Vérifier si on a déjà fait le wrap dans cette direction
			var requiredState = isForward ? FindOperationState.WrappedToStart : FindOperationState.WrappedToEnd;

			// A second wrap in a row in the same direction selects the wrapped match.
			if (_findOperationState == requiredState)
			{
				_findOperationState = FindOperationState.None;
				SelectionChanged?.Invoke(match.Value.Index, match.Value.Length);
				return true;
			}

			// Premier wrap dans cette direction
			_findOperationState = requiredState;
			// On the first wrap, a message is queued at Background priority and nothing is
			// selected. Example: going forward past the last occurrence first shows
			// FindNextReports, and the next forward call selects the occurrence found from index
			// 0.
			DispatcherHelper.Dispatcher.BeginInvoke(
				() => _fileManagerDialogService.ShowGenericMessageBox(isForward ? BrailleReaderLib.Resources.Strings.Strings.FindNextReports : BrailleReaderLib.Resources.Strings.Strings.FindPreviousReports),
				DispatcherPriority.Background
			);

			return false;
		}

		public void FindNext(string? findText)
		{
			Find(findText, true);
		}

		public void FindPrevious(string? findText)
		{
			Find(findText, false);
		}

		/// <summary>
		/// Reuses the stored term with fresh positions; if there is no term, a message is shown
		/// instead of searching.
		/// </summary>
		public void RepeatFind(bool isForward, int findFrom, int findTo)
		{
			if (string.IsNullOrEmpty(_findString))
			{
				_fileManagerDialogService.ShowGenericMessageBox(BrailleReaderLib.Resources.Strings.Strings.FindNoActiveSearchTerm);
				return;
			}

			_findFrom = findFrom;
			_findTo = findTo;
			Find(_findString, isForward);
		}

        /// <summary>
        /// A parameter that is not FindReplaceTerms becomes an empty string, which Find rejects.
        /// </summary>
        private void OnFindNextExecuted(object? parameter)
        {
			FindNext((parameter as FindReplaceDialogViewModel.FindReplaceTerms)?.FindText ?? string.Empty);
        }

        private void OnFindPreviousExecuted(object? parameter)
        {
            FindPrevious((parameter as FindReplaceDialogViewModel.FindReplaceTerms)?.FindText ?? string.Empty);
        }

		private enum FindOperationState
		{
			None,
			WrappedToEnd,
			WrappedToStart
		}

		/// <summary>
		/// Shows where the editor's cursor was: the book and the cursor's place.
		/// </summary>
		private void ShowWhereAmIDialog(double position)
		{
			NavigationParameters parameters = new NavigationParameters
			{
				{ WhereAmIDialogViewModel.SPECIAL_PARAMETER_BOOKMARK, new PositionRecord(CurrentBook?.Title, null, position) }
			};
			// The dialog call is not awaited.
			_fileManagerDialogService.ShowDialog(typeof(WhereAmIDialogViewModel), strings.WhereAmI, parameters, SizeToContent.WidthAndHeight, WindowStartupLocation.CenterOwner, false, false);
		}
	}
}
