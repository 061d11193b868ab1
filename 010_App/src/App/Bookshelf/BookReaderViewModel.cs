/*
 * Runs one open book or periodical issue on the reader screen. It takes the item from the
 * navigation parameters and loads it through the reader service with a time limit. It copies the
 * loaded HTML into the view and turns reader, player, navigator and session events into UI state.
 * Navigation requests are kept one at a time by the canNavigate flag: navigation entry points
 * clear it, and event handlers, a load failure or a timed delay set it again. Audio depends on the
 * item's format and its saved load option, and most menu actions pause audio before opening a
 * dialog on the dispatcher. CloseBookAsync sets isClosing, detaches the handlers, and stores the
 * relative position in a static table that the next load reads back before the helpers are
 * disposed.
 */
using Microsoft.Web.WebView2.Core;
using Newtonsoft.Json.Linq;
using CommonLib;
using CommonLib.Extensions;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Resources;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using Zaltaria.NLogger;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Events;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Events.Args;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Reader;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Services;
using LicensingLib.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Media;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace App.Bookshelf
{
public sealed class BookReaderViewModel : BaseBookViewModel, IDisposable
{
	/// <summary>
	/// The enum values are aliased as constants so the comparisons below stay short;
	/// AudioOnlyFormat gates the heading counter and part of IsMediaEnabled.
	/// </summary>
	private const FileFormatType AudioOnlyFormat = FileFormatType.AudioFormat;

	private const FileFormatType TextAndAudioFormat = FileFormatType.TextAndAudioFormat;

	private const BookNavigationType EndNavigation = BookNavigationType.GoToEndOfBook;

	private const OperationStatus FailedStatus = OperationStatus.Failed;

	private const OperationStatus SuccessStatus = OperationStatus.Success;

	/// <summary>
	/// The reader service that loads, navigates and closes the book. The player and navigator built
	/// in the constructor wrap this same instance, so their events concern the same open book.
	/// </summary>
	protected readonly IDolphinReaderService dolphinReader = null;

	/// <summary>
	/// Holds the per-book load option, text only or text and audio, keyed by book id.
	/// IsMediaEnabled reads it and OpenAndFocusBookAsync writes it.
	/// </summary>
	protected readonly IReaderSettingsStore bookService = null;

	private readonly IReaderThemeProvider themeProvider = null;

	/// <summary>
	/// Search session: StartSearch, FindNext, FindPrevious and result counts come from it. Its
	/// SessionClosed event delivers the position kept in currentJavascriptPosition, and DisposeCore
	/// disposes it.
	/// </summary>
	private readonly IReaderSession session = null;

	private readonly BookNavigator bookNavigator = null;

	private readonly ReaderSpeedController player = null;

	private readonly NavigationModeCatalog navigationModeCatalog = null;

	/// <summary>
	/// Shared view flags. IsExpanded is set when the page script switches to text mode, and
	/// WaitForTextModeAsync polls it. IsSelected is set once a resource has loaded. Navigation and
	/// search call Reset before they move.
	/// </summary>
	protected readonly SelectionState viewState = new SelectionState();

	/// <summary>
	/// Parsed copy of the current page's HTML. Its plain-text output feeds BookContent, and its
	/// parser maps indexes to highlight keys and embedded reports.
	/// </summary>
	private readonly HtmlDocumentWrapper htmlDocument = new HtmlDocumentWrapper();

	/// <summary>
	/// Set once, in the finally block of DisposeCore. Every event handler checks it together with
	/// isClosing.
	/// </summary>
	private bool disposed;

	/// <summary>
	/// Set at the start of CloseBookAsync, before anything is released, so handlers that still fire
	/// during teardown return early.
	/// </summary>
	private bool isClosing;

	private readonly ILicensingManager licensingManager;

	/// <summary>
	/// The four commands are supplied by the view and may be null until it binds them, which is why
	/// each use goes through ?.Execute.
	/// </summary>
	private DelegateCommand loadHtmlCommand;

	private DelegateCommand focusCommand;

	private DelegateCommand executeScriptCommand;

	private DelegateCommand highlightingCommand;

	private string currentSearchText = string.Empty;

	/// <summary>
	/// Page list and table of contents fetched after a successful load; null before that and after
	/// closing.
	/// </summary>
	private BookInformation bookInformation;

	/// <summary>
	/// Navigation lock: false while a move is in flight or the book is not ready, true once input
	/// may move the position again. It starts false, so input is ignored until OnDocumentLoaded, a
	/// load failure or SetReadyAfterDelayAsync releases it.
	/// </summary>
	public bool canNavigate;

	/// <summary>
	/// True when the book has page markers whose last position is non-zero. It selects pages over
	/// headings for end-of-book navigation and adds a page number to position info.
	/// </summary>
	protected bool isPageBased;

	/// <summary>
	/// Action run once if loading fails and then cleared; on success it is cleared without running.
	/// </summary>
	public Action pendingAction;

	/// <summary>
	/// Start position text from navigation. GetStartPosition parses it as a relative position, and
	/// UpdateBookInfo shows it as given.
	/// </summary>
	private string initialPosition;

	private int? currentJavascriptPosition;

	/// <summary>
	/// True for 500 ms after ApplyHighlight runs a highlight script; during that window
	/// TryHighlightText refuses to highlight.
	/// </summary>
	private bool isValidating;

	private string bookContent;

	private Visibility showMediaBanner;

	/// <summary>
	/// Icon key for the play/pause button. OnPlayerStateChanged switches it between the play and
	/// pause keys.
	/// </summary>
	private string playPauseIcon = "hwclrd-play";

	private string headerTitle;

	private string bookPageContent;

	/// <summary>
	/// These three modes mirror integer settings, and their setters write and save the setting on
	/// each change.
	/// </summary>
	private ReaderNavigationMode textAndAudioNavigationMode;

	private ReaderNavigationMode audioNavigationMode;

	private ReaderNavigationMode timeJumpNavigationMode;

	/// <summary>
	/// The order matters: the helpers are built on the reader service, and handlers are attached
	/// before the reader is initialised with the theme, so events raised from then on are handled.
	/// The please-wait dialog runs WaitForContentWithTimeoutAsync, which ends when page text
	/// arrives or after 5 seconds.
	/// </summary>
	public BookReaderViewModel(INavigationService navigationService, IDolphinReaderService dolphinReaderService, IFileManagerDialogService dialogService, IReaderSettingsStore readerSettingsStore, IReaderSession readerSession, IReaderThemeProvider readerThemeProvider, ILicensingManager licensing)
		: base(navigationService, dialogService)
	{
		dolphinReader = dolphinReaderService;
		bookService = readerSettingsStore;
		session = readerSession;
		themeProvider = readerThemeProvider;
		licensingManager = licensing;
		player = new ReaderSpeedController(dolphinReader);
		bookNavigator = new BookNavigator(dolphinReader);
		navigationModeCatalog = new NavigationModeCatalog();
		CurrentContextMenu = new BookNavigationCommands(this);
		MenusVM = new KeyPressHandler(this);
		SubscribeToWrapperEvents();
		dolphinReader.InitializeUstReader(themeProvider.GetReaderTheme());
		((IDialogService)fileManagerDialogService).ShowPleaseWaitDialog(UiStrings.LoadingBook(), WaitForContentWithTimeoutAsync);
		// The modes are assigned through their setters, so a stored value that differs from the
		// field's default is written back and saved again. For example, a stored NavigationMode of
		// 3 against a field of 0 causes one Save, while a stored 0 causes none.
		TextAndAudioNavigationMode = (ReaderNavigationMode)VictorReader.Properties.Settings.GetInstance().NavigationMode;
		AudioNavigationMode = (ReaderNavigationMode)VictorReader.Properties.Settings.GetInstance().AudioNavigationMode;
		TimeJumpNavigationMode = (ReaderNavigationMode)VictorReader.Properties.Settings.GetInstance().TimeJumpSelection;
	}

	public DelegateCommand LoadHtmlCommand
	{
		get
		{
			return loadHtmlCommand;
		}
		set
		{
			loadHtmlCommand = value;
		}
	}

	public DelegateCommand FocusCommand
	{
		get
		{
			return focusCommand;
		}
		set
		{
			focusCommand = value;
		}
	}

	public DelegateCommand ExecuteScriptCommand
	{
		get
		{
			return executeScriptCommand;
		}
		set
		{
			executeScriptCommand = value;
		}
	}

	public DelegateCommand HighlightingCommand
	{
		get
		{
			return highlightingCommand;
		}
		set
		{
			highlightingCommand = value;
		}
	}

	/// <summary>
	/// Set to the page's plain text. WaitForBookContentAsync polls it for a non-empty value, which
	/// is why OnNavigatedTo empties it first.
	/// </summary>
	public string BookContent
	{
		get
		{
			return bookContent;
		}
		set
		{
			bookContent = value;
			OnPropertyChanged("BookContent");
		}
	}

	public Visibility ShowMediaBanner
	{
		get
		{
			return showMediaBanner;
		}
		set
		{
			if (showMediaBanner != value)
			{
				showMediaBanner = value;
				OnPropertyChanged("ShowMediaBanner");
			}
		}
	}

	public string PlayPauseIcon
	{
		get
		{
			return playPauseIcon;
		}
		set
		{
			if (playPauseIcon != value)
			{
				playPauseIcon = value;
				OnPropertyChanged("PlayPauseIcon");
			}
		}
	}

	public string HeaderTitle
	{
		get
		{
			return headerTitle;
		}
		set
		{
			headerTitle = value;
			OnPropertyChanged("HeaderTitle");
		}
	}

	public string BookPageContent
	{
		get
		{
			return bookPageContent;
		}
		set
		{
			bookPageContent = value;
			OnPropertyChanged("BookPageContent");
		}
	}

	/// <summary>
	/// The new mode is kept and announced even when saving fails. The failure is only logged, so
	/// the stored setting can differ from the mode in memory.
	/// </summary>
	public ReaderNavigationMode TextAndAudioNavigationMode
	{
		get
		{
			return textAndAudioNavigationMode;
		}
		set
		{
			if (textAndAudioNavigationMode != value)
			{
				textAndAudioNavigationMode = value;
				VictorReader.Properties.Settings.GetInstance().NavigationMode = (int)textAndAudioNavigationMode;
				try
				{
					VictorReader.Properties.Settings.GetInstance().Save();
				}
				catch (Exception ex)
				{
					NLogger.Warn("Failed to save NavigationMode setting: " + ex.Message);
				}
				OnPropertyChanged("TextAndAudioNavigationMode");
				NLogger.Info($"Text And Audio Navigation Mode changed to: {textAndAudioNavigationMode}");
			}
		}
	}

	public ReaderNavigationMode AudioNavigationMode
	{
		get
		{
			return audioNavigationMode;
		}
		set
		{
			if (audioNavigationMode != value)
			{
				audioNavigationMode = value;
				VictorReader.Properties.Settings.GetInstance().AudioNavigationMode = (int)audioNavigationMode;
				try
				{
					VictorReader.Properties.Settings.GetInstance().Save();
				}
				catch (Exception ex)
				{
					NLogger.Warn("Failed to save AudioNavigationMode setting: " + ex.Message);
				}
				OnPropertyChanged("AudioNavigationMode");
				NLogger.Info($"Audio Navigation Mode changed to: {audioNavigationMode}");
			}
		}
	}

	public ReaderNavigationMode TimeJumpNavigationMode
	{
		get
		{
			return timeJumpNavigationMode;
		}
		set
		{
			if (timeJumpNavigationMode != value)
			{
				timeJumpNavigationMode = value;
				VictorReader.Properties.Settings.GetInstance().TimeJumpSelection = (int)timeJumpNavigationMode;
				try
				{
					VictorReader.Properties.Settings.GetInstance().Save();
				}
				catch (Exception ex)
				{
					NLogger.Warn("Failed to save TimeJumpSelection setting: " + ex.Message);
				}
				OnPropertyChanged("TimeJumpNavigationMode");
				NLogger.Info($"Time-Jump Navigation Mode changed to: {timeJumpNavigationMode}");
			}
		}
	}

	/// <summary>
	/// Attaches eight handlers to the reader service, player, navigator and session.
	/// UnsubscribeFromWrapperEvents must detach the same set, or the publishers keep calling into a
	/// closed view model.
	/// </summary>
	private void SubscribeToWrapperEvents()
	{
		NLogger.Debug("BookReaderViewModel::SubscribeToWrapperEvents");
		dolphinReader.OnJavascript += OnJavascriptCallback;
		dolphinReader.ResourceLoaded += OnResourceLoaded;
		dolphinReader.DocumentLoaded += OnDocumentLoaded;
		dolphinReader.OnPositionChanged += OnPositionChanged;
		player.PlayerStateChanged += OnPlayerStateChanged;
		player.ModeNavigated += OnModeNavigated;
		bookNavigator.BookNavigated += OnBookNavigated;
		session.SessionClosed += OnSessionClosed;
	}

	private void UnsubscribeFromWrapperEvents()
	{
		NLogger.Debug("BookReaderViewModel::UnSubscribeToWrapperEvents");
		dolphinReader.OnJavascript -= OnJavascriptCallback;
		dolphinReader.ResourceLoaded -= OnResourceLoaded;
		dolphinReader.DocumentLoaded -= OnDocumentLoaded;
		dolphinReader.OnPositionChanged -= OnPositionChanged;
		player.PlayerStateChanged -= OnPlayerStateChanged;
		player.ModeNavigated -= OnModeNavigated;
		bookNavigator.BookNavigated -= OnBookNavigated;
		session.SessionClosed -= OnSessionClosed;
	}

	/// <summary>
	/// Reads the item to open from the navigation parameters: a Book, else an Issue. With neither,
	/// it beeps and goes back without loading anything. path becomes the key for saved positions.
	/// </summary>
	public override void OnNavigatedTo(NavigationContext context)
	{
		BookContent = string.Empty;
		Book book = context.NavigationParameters?[StringDecoder.Decode(21320966)] as Book;
		if (book != null)
		{
			CurrentBook = book;
			path = book.Id;
			HeaderTitle = book.Title;
		}
		else
		{
			if (!(context.NavigationParameters?["Issue"] is Issue issue))
			{
				NLogger.Error("BookReaderViewModel::OnNavigatedTo - Both Book and Issue are null");
				SystemSounds.Beep.Play();
				_navigationService.NavigateBack();
				return;
			}
			CurrentIssue = issue;
			path = issue.Id;
			HeaderTitle = issue.Name;
		}
		// An explicit format parameter wins. Otherwise the first book location whose content type
		// contains the EPUB or HTML MIME type sets it. When CurrentBook is null, as for an issue,
		// the format is left for LoadBookAsync to set.
		if (context.NavigationParameters?[StringDecoder.Decode(21330863)] is FileFormatType fileFormatType)
		{
			FileFormat = fileFormatType;
		}
		else
		{
			Location location = CurrentBook?.LocationsList.Where((Location item) => item.ContentType.Contains("application/epub+zip") || item.ContentType.Contains("text/html")).FirstOrDefault();
			if (location != null)
			{
				FileFormat = FileFormatSupportHelper.GetFileFormatFromMimeType(location.ContentType);
			}
		}
		// A missing or non-string value leaves initialPosition unchanged.
		string text = context.NavigationParameters?["InitialPosition"] as string;
		if (text != null)
		{
			initialPosition = text;
		}
		ShowMediaBanner = Visibility.Collapsed;
		BaseBookViewModel.SetActiveBookTitle(HeaderTitle);
	}

	/// <summary>
	/// Stores the action to run if loading fails and shows the please-wait dialog that runs
	/// LoadBookAsync. A licence check runs on the thread pool at the same time.
	/// </summary>
	public void ShowLicenseCheckDialog(Action action)
	{
		pendingAction = action;
		((IDialogService)fileManagerDialogService).ShowPleaseWaitDialog(UiStrings.LoadingBook(), LoadBookAsync);
		Task.Run(CheckLicense);
	}

	public override void ViewModelFocus()
	{
		FocusCommand?.Execute(null);
	}

	/// <summary>
	/// Scripts are dropped once closing has started or disposal has run.
	/// </summary>
	public void EvaluateScript(string script)
	{
		if (isClosing || disposed)
		{
			NLogger.Debug("BookReaderViewModel::EvaluateJavascript - Wrapper events unsubscribed");
			return;
		}
		dolphinReader.EvaluateJavascript(script);
	}

	/// <summary>
	/// Raised by the reader service with the script it handled. Marker substrings are checked at
	/// once: the text-mode marker sets IsExpanded, which releases WaitForTextModeAsync, and the
	/// page-content marker refreshes the heading counter.
	/// </summary>
	public void OnJavascriptCallback(object sender, JavascriptCallbackEventArgs args)
	{
		if (isClosing || disposed)
		{
			NLogger.Debug("BookReaderViewModel::OnJavascript - Wrapper events unsubscribed");
			return;
		}
		NLogger.Debug("BookReaderViewModel::Enter OnHighlightEvent - Script: " + args.Script);
		if (args.Script.Contains("__epubReader.setNavigationModeToText"))
		{
			viewState.IsExpanded = true;
		}
		else if (args.Script.Contains("__epubReader.getCurrentTextPageContent"))
		{
			NLogger.Debug("BookReaderViewModel::OnHighlightEvent()");
			UpdateHeadingCounter();
		}
		try
		{
			// The rest runs at Background priority on the UI dispatcher and checks isClosing
			// again, since closing may begin between queuing and running.
			DispatcherHelper.Dispatcher.BeginInvoke(new Action(() =>
			{
				if (isClosing)
				{
					NLogger.Debug("BookReaderViewModel::OnJavascript - Dispose() triggered, ignoring event - Script ignored: " + args.Script);
				}
				else
				{
					NLogger.Debug("BookReaderViewModel::Inside OnHighlightEvent - Script: " + args.Script);
					// The script is parsed as JSON and its Name token read. Only a name of exactly
					// 16 characters, an underscore followed by 15 ASCII letters or digits, leads
					// to a licence check; any other name is ignored.
					string name = JObject.Parse(args.Script).SelectToken("Name").Value<string>();
					if (!string.IsNullOrWhiteSpace(name) && name.Length == 16 && name[0] == '_' && name.Skip(1).All(char.IsAsciiLetterOrDigit))
					{
						CheckLicense();
					}
				}
			}), DispatcherPriority.Background);
		}
		catch (Exception ex)
		{
			NLogger.Error("LoadHighlightingScript error: " + ex.Message, ex);
		}
	}

	/// <summary>
	/// Marks the view selected and hands the HTML to the dispatcher. Setting BookContent there is
	/// what ends the wait in WaitForContentWithTimeoutAsync.
	/// </summary>
	public void OnResourceLoaded(object sender, ResourceLoadedEventArgs args)
	{
		if (isClosing || disposed)
		{
			NLogger.Debug("BookReaderViewModel::OnResourceLoadedEvent - Wrapper events unsubscribed");
			return;
		}
		NLogger.Debug("BookReaderViewModel::Enter OnResourceLoadedEvent");
		viewState.IsSelected = true;
		DispatcherHelper.Dispatcher.BeginInvoke(new Action(() =>
		{
			NLogger.Debug($"BookReaderViewModel::{args.Html}");
			// The page goes to the text view, which reads its plain text, and to the web view.
			htmlDocument.Load(args.Html);
			BookContent = htmlDocument.outputBuilder.ToString();
			LoadHtmlCommand?.Execute(args.Html);
		}), DispatcherPriority.Background);
	}

	/// <summary>
	/// Without media, the navigation lock is released at once. With media, playback starts if it is
	/// not already playing, and SetReadyAfterDelayAsync releases the lock 4 seconds later on the
	/// thread pool.
	/// </summary>
	public void OnDocumentLoaded(object sender, EventArgs args)
	{
		if (isClosing || disposed)
		{
			NLogger.Debug("BookReaderViewModel::OnDocumentLoadedEvent - Wrapper events unsubscribed");
			return;
		}
		NLogger.Info("BookReaderViewModel::Enter OnDocumentLoadedEvent()");
		if (!IsMediaEnabled())
		{
			canNavigate = true;
			return;
		}
		if (!IsPlaybackReady())
		{
			EnsureMediaPlaying();
		}
		Task.Run(SetReadyAfterDelayAsync);
	}

	public bool IsTextAndAudioFormat()
	{
		return FileFormat == TextAndAudioFormat;
	}

	/// <summary>
	/// Returns after whichever comes first, non-empty BookContent or 5 seconds; a timeout is not
	/// reported as an error.
	/// </summary>
	public async Task WaitForContentWithTimeoutAsync()
	{
		NLogger.Debug("BookReaderViewModel::WaitResourcesLoadedAsync");
		await Task.WhenAny(WaitForBookContentAsync(), Task.Delay((int)TimeSpan.FromSeconds(5.0).TotalMilliseconds));
	}

	/// <summary>
	/// Resolves the file and content type, then loads with a one-minute limit. On failure it plays
	/// an error sound, unlocks, closes the please-wait dialog and shows a message. It then runs and
	/// clears pendingAction, closes without saving the position, and goes back.
	/// </summary>
	public async Task LoadBookAsync()
	{
		BookPageContent = UiStrings.LoadingBook();
		title = string.Empty;
		string contentType = string.Empty;
		// For a book, the first location with a URL is used as given.
		Location location = CurrentBook?.LocationsList.Where((Location item) => !string.IsNullOrEmpty(item.Url)).FirstOrDefault();
		if (CurrentBook != null && location != null)
		{
			path = CurrentBook.Id;
			title = location.Url;
			contentType = location.ContentType;
			NLogger.Debug("BookReaderViewModel::LoadBookAsync - Book: " + CurrentBook.Title);
			NLogger.Debug($"BookReaderViewModel::LoadBookAsync - Format: {FileFormat}");
		}
		else if (CurrentIssue != null)
		{
			path = CurrentIssue.Id;
			// For an issue, each location with a URL is made absolute, and the loop stops at the
			// first that exists on disk. If none exists, the last one tried stays in title and
			// contentType. The format is then derived from that content type.
			foreach (Location issueLocation in CurrentIssue.Locations)
			{
				if (!string.IsNullOrEmpty(issueLocation.Url))
				{
					title = Path.GetFullPath(issueLocation.Url);
					contentType = issueLocation.ContentType;
					if (File.Exists(title))
					{
						break;
					}
				}
			}
			FileFormat = FileFormatSupportHelper.GetFileFormatFromMimeType(contentType);
			NLogger.Debug("BookReaderViewModel::LoadBookAsync - Issue: " + CurrentIssue.Name);
		}
		// Negative start positions are clamped to 0, so a passed "-0.2" loads from the beginning.
		double startPosition = Math.Max(0.0, GetStartPosition());
		UpdateMediaBanner();
		OperationStatus status = FailedStatus;
		try
		{
			Task<OperationStatus> loadTask = dolphinReader.LoadBookAsync(title, contentType, true, startPosition);
			Task timeoutTask = Task.Delay(TimeSpan.FromMinutes(1.0));
			// If the one-minute delay finishes first, the load counts as failed. An exception from
			// the load also leaves the status at Failed.
			if (await Task.WhenAny(loadTask, timeoutTask) == timeoutTask)
			{
				NLogger.Error("BookReaderViewModel::LoadBookAsync - Loading the book timed out");
				status = FailedStatus;
			}
			else
			{
				status = await loadTask;
			}
		}
		catch (Exception ex)
		{
			NLogger.Error("BookReaderViewModel::LoadBookAsync - Exception while loading the book", ex);
		}
		if (status != SuccessStatus)
		{
			NLogger.Error($"BookReaderViewModel::LoadBookAsync - Status: {status}");
			NLogger.Error("BookReaderViewModel::LoadBookAsync - Content type: " + contentType);
			SystemSounds.Hand.Play();
			canNavigate = true;
			await ((IDialogService)fileManagerDialogService).CloseDialog(false);
			((IDialogService)fileManagerDialogService).ShowGenericMessageBox(UiStrings.BookLoadFailed());
			pendingAction?.Invoke();
			pendingAction = null;
			await CloseBookAsync(false);
			_navigationService.NavigateBack();
			return;
		}
		pendingAction = null;
		bookInformation = dolphinReader.GetBookInformation();
		// A page-based book needs book information, a non-zero page count and a last page at a
		// non-zero position. A book whose pages all sit at position 0 uses heading-based
		// navigation instead.
		isPageBased = bookInformation != null && bookInformation.PageCount != 0 && bookInformation.Pages.Last().Position != 0;
		dolphinReader.SetAudioSpeed(VictorReader.Properties.Settings.GetInstance().AudioSpeed);
		UpdateHeadingCounter();
	}

	/// <summary>
	/// isClosing is set and the handlers are detached before anything is released, so callbacks
	/// racing with the close return early instead of touching cleared state.
	/// </summary>
	public async Task CloseBookAsync(bool savePosition)
	{
		NLogger.Info("BookReaderViewModel::Dispose");
		isClosing = true;
		UnsubscribeFromWrapperEvents();
		// With savePosition, the relative position goes into the static savedPositions table under
		// path, unless disposal has already run.
		if (savePosition && !disposed)
		{
			try
			{
				double position = dolphinReader.GetRelativePosition();
				SaveReadingPosition(position);
			}
			catch (Exception ex)
			{
				NLogger.Error("BookReaderViewModel::Exception in Dispose (SetPageText save): " + ex.Message, ex);
			}
		}
		try
		{
			NLogger.Debug("BookReaderViewModel::There was still an active book, close it");
			BookContent = null;
			BookPageContent = null;
			htmlDocument.Clear();
			if (bookInformation != null)
			{
				bookInformation.TableOfContents?.Clear();
				bookInformation.Pages?.Clear();
				bookInformation = null;
			}
			dolphinReader.CloseBook();
			await ((IDialogService)fileManagerDialogService).CloseDialog(false);
			BaseBookViewModel.SetActiveBookTitle(string.Empty);
		}
		catch (Exception ex2)
		{
			NLogger.Error("BookReaderViewModel::Exception wile closing book " + ex2.Message, ex2);
		}
		// Teardown errors are only logged, so disposal and a full blocking garbage collection
		// follow in every case.
		Dispose();
		GC.Collect(GC.MaxGeneration, GCCollectionMode.Optimized);
		GC.WaitForPendingFinalizers();
	}

	/// <summary>
	/// Ignored with a beep until navigation is unlocked. It pauses playing audio, waits 200 ms,
	/// closes with the position saved and navigates back.
	/// </summary>
	public async Task RecoverFromLoadFailureAsync()
	{
		if (!canNavigate)
		{
			SystemSounds.Beep.Play();
			NLogger.Debug("BookReaderViewModel::RecoverFromLoadFailureAsync - Book not ready, ignoring request");
			return;
		}
		if (IsPlaybackReady())
		{
			EnsureMediaPaused();
		}
		await Task.Delay(200);
		await CloseBookAsync(true);
		_navigationService.NavigateBack();
	}

	/// <summary>
	/// Pauses audio and takes the table of contents, which is empty without book information. It
	/// reads the current heading index, 0 when position info is missing, then opens the heading
	/// menu on the dispatcher; choosing an entry runs NavigateToHeading.
	/// </summary>
	public void UpdateTableOfContents()
	{
		EnsureMediaPaused();
		List<HeadingInformation> headings = (bookInformation != null) ? bookInformation.TableOfContents : new List<HeadingInformation>();
		int count = headings.Count;
		NLogger.Info($"BookReaderViewModel::GetHeadingsList - {count} headings found in table of contents");
		uint currentHeading = dolphinReader.GetBookPositionInfo()?.CurrentHeading ?? 0u;
		DispatcherHelper.Dispatcher.BeginInvoke(new Action(() =>
		{
			ShowHeadings(headings, currentHeading);
		}));
	}

	/// <summary>
	/// Looks up the highlight key at index and acts only in text mode. A word inside the key's
	/// inclusive range needs no new highlight: for a key spanning 10 to 25, word 25 returns null
	/// while word 26 highlights the key and returns it. Null is also returned while closing or when
	/// there is no key.
	/// </summary>
	public PositionKey FindHighlightAt(int index, int wordPosition)
	{
		if (isClosing || disposed)
		{
			NLogger.Debug("BookReaderViewModel::GetHighlightJson - Wrapper events unsubscribed or Dispose() triggered, ignoring event");
			return null;
		}
		PositionKey key = htmlDocument.parser.GetKeyAt(index);
		NLogger.Debug($"BookReaderViewModel::GetHighlightJson - Checking top highlight {index} - {key?.GetText()}");
		if (key != null && viewState.IsExpanded)
		{
			if (wordPosition >= key.GetStart() && wordPosition <= key.GetEnd())
			{
				NLogger.Debug($"BookReaderViewModel::GetHighlightJson - Word position desired {wordPosition} is within desired boundaries, {key.GetStart()} - {key.GetEnd()}");
				return null;
			}
			return ApplyHighlight(key);
		}
		return null;
	}

	/// <summary>
	/// Finds the range of text in the parsed page and passes it to the view's highlighting command;
	/// no match does nothing.
	/// </summary>
	public void HighlightText(string text)
	{
		Range? range = htmlDocument.FindRange(text);
		if (range.HasValue)
		{
			HighlightingCommand?.Execute(range);
		}
	}

	/// <summary>
	/// Works like HighlightText but refuses during the 500 ms after ApplyHighlight, and reports
	/// whether a range was highlighted.
	/// </summary>
	public bool TryHighlightText(string text)
	{
		if (isValidating)
		{
			NLogger.Debug("BookReaderViewModel::LoadHighlightingScriptByPosition - Ignored because validation is triggering the same action");
			return false;
		}
		Range? range = htmlDocument.FindRange(text);
		if (range.HasValue)
		{
			HighlightingCommand?.Execute(range);
			return true;
		}
		return false;
	}

	private void OnPositionChanged(object sender, PositionChangedEventArgs args)
	{
		NLogger.Debug($"BookReaderViewModel::OnPositionChanged - Text pos: {args.Position}  Audio pos: {args.AudioPosition}");
	}

	/// <summary>
	/// Polls every 100 ms with no limit of its own; both callers pair it with a delay in
	/// Task.WhenAny.
	/// </summary>
	private async Task WaitForBookContentAsync()
	{
		while (string.IsNullOrEmpty(BookContent))
		{
			await Task.Delay(100);
		}
	}

	/// <summary>
	/// Polls IsExpanded every 100 ms; both callers cap the wait at 500 ms.
	/// </summary>
	private async Task WaitForTextModeAsync()
	{
		while (!viewState.IsExpanded)
		{
			await Task.Delay(100);
		}
	}

	/// <summary>
	/// Command from the heading menu. The view state is reset before moving, and non-int values are
	/// ignored.
	/// </summary>
	private void NavigateToHeading(object value)
	{
		if (value is int headingIndex)
		{
			viewState.Reset();
			dolphinReader.HeadingsNavigateTo(headingIndex);
		}
	}

	/// <summary>
	/// Runs the highlight script for the key through the view and opens the isValidating window,
	/// which a continuation closes after 500 ms. It returns null without opening the window when no
	/// script is built.
	/// </summary>
	private PositionKey ApplyHighlight(PositionKey key)
	{
		string script = htmlDocument.BuildHighlightScript(key.GetId());
		if (string.IsNullOrEmpty(script))
		{
			return null;
		}
		isValidating = true;
		ExecuteScriptCommand?.Execute(script);
		Task.Delay(500).ContinueWith(ResetValidation);
		return key;
	}

	/// <summary>
	/// The percentage is truncated, so 0.437 becomes 43, and values that are not positive show as
	/// 0. A page number is given only for page-based books, 0 when position info is missing. Audio
	/// is paused before and again after the dialog is queued.
	/// </summary>
	public void UpdatePositionInfo()
	{
		EnsureMediaPaused();
		BookPositionInformation bookPositionInformation = dolphinReader.GetBookPositionInfo();
		int percentage = ((bookPositionInformation != null) ? ((int)(bookPositionInformation.CurrentRelativePosition * 100.0)) : 0);
		uint? currentHeadingIndex = bookPositionInformation?.CurrentHeading;
		string currentHeadingName = (currentHeadingIndex.HasValue ? bookInformation.TableOfContents[(int)currentHeadingIndex.Value].Name : string.Empty);
		int? currentPageNumber = (isPageBased ? new int?(bookPositionInformation?.CurrentPage ?? 0) : ((int?)null));
		PositionRecord positionRecord = new PositionRecord(currentHeadingName, currentPageNumber, (percentage > 0) ? percentage : 0);
		DispatcherHelper.Dispatcher.BeginInvoke(new Action(() =>
		{
			ShowPositionInfo(positionRecord);
		}));
		EnsureMediaPaused();
	}

	/// <summary>
	/// Here the position is a percentage kept as a double, so 0.437 becomes 43.7. The title comes
	/// from the book, or from the issue name when no book is open; edition and product id fall back
	/// to empty strings.
	/// </summary>
	public void UpdateBookInfo()
	{
		EnsureMediaPaused();
		double position = dolphinReader.GetRelativePosition() * 100.0;
		string bookTitle = ((CurrentBook != null) ? CurrentBook.Title : CurrentIssue.Name);
		string author = CurrentBook?.Author;
		string startPosition = initialPosition;
		uint? currentHeadingIndex = GetSavedHeadingIndex();
		FileFormatType bookFileFormat = FileFormat;
		string edition = CurrentBook?.Edition ?? string.Empty;
		string productId = CurrentBook?.MetaNvpList.FirstOrDefault((MetaNvp item) => item.Name == "TvisionProductId")?.Value ?? string.Empty;
		BookDetails bookDetails = new BookDetails(bookTitle, author, startPosition, currentHeadingIndex, position, bookFileFormat, edition, productId);
		DispatcherHelper.Dispatcher.BeginInvoke(new Action(() =>
		{
			ShowBookDetails(bookDetails);
		}));
		EnsureMediaPaused();
	}

	public List<ReaderNavigationMode> GetAvailableNavigationModes()
	{
		return navigationModeCatalog.GetNavigationModes(FileFormat);
	}

	/// <summary>
	/// The selected mode is the text-and-audio setting for text-and-audio items and the audio
	/// setting otherwise. The catalog maps it to an index within the list for the current format.
	/// </summary>
	internal void RefreshNavigationModes()
	{
		EnsureMediaPaused();
		List<ReaderNavigationMode> modes = GetAvailableNavigationModes();
		int count = modes.Count;
		NLogger.Debug($"BookReaderViewModel::RefreshNavigationModes - {count} navigation modes found");
		ReaderNavigationMode navigationMode = (IsTextAndAudioFormat() ? TextAndAudioNavigationMode : AudioNavigationMode);
		int selectedModeIndex = navigationModeCatalog.GetNavigationModeIndex(navigationMode, FileFormat);
		DispatcherHelper.Dispatcher.BeginInvoke(new Action(() =>
		{
			ShowNavigationModes(modes, selectedModeIndex);
		}));
	}

	/// <summary>
	/// Maps the chosen index back to a mode for the current format and stores it in the matching
	/// property, whose setter saves it.
	/// </summary>
	private void OnNavigationModeSelected(object value)
	{
		if (value is int modeIndex)
		{
			ReaderNavigationMode navigationMode = navigationModeCatalog.GetNavigationModeByIndex(modeIndex, FileFormat);
			if (IsTextAndAudioFormat())
			{
				TextAndAudioNavigationMode = navigationMode;
			}
			else
			{
				AudioNavigationMode = navigationMode;
			}
		}
	}

	/// <summary>
	/// Time-jump choices come from the fixed heading-level list whatever the format, and the
	/// selection is the stored time-jump mode's index in it.
	/// </summary>
	public void RefreshTimeJumpModes()
	{
		EnsureMediaPaused();
		List<ReaderNavigationMode> modes = NavigationModeCatalog.HeadingLevelModes;
		int count = modes.Count;
		NLogger.Debug($"BookReaderViewModel::RefreshTimeJumpModes - {count} navigation modes found");
		int selectedModeIndex = NavigationModeCatalog.GetTimeJumpIndex(timeJumpNavigationMode);
		DispatcherHelper.Dispatcher.BeginInvoke(new Action(() =>
		{
			ShowTimeJumpModes(modes, selectedModeIndex);
		}));
	}

	private void OnTimeJumpModeSelected(object value)
	{
		if (value is int modeIndex)
		{
			TimeJumpNavigationMode = navigationModeCatalog.GetTimeJumpMode(modeIndex);
		}
	}

	/// <summary>
	/// Toggles a text-and-audio book between text-only and text-and-audio loading: a saved TextOnly
	/// becomes TextAndAudio, and any other value becomes TextOnly. The banner and
	/// EnsureMediaPlaying then read the new option, so switching to text only hides the banner and
	/// leaves audio paused.
	/// </summary>
	internal async Task OpenAndFocusBookAsync()
	{
		if (!IsTextAndAudioFormat() || CurrentBook == null)
		{
			NLogger.Error("BookReaderViewModel::OpenAndFocusBookAsync - Book has no text and audio format");
			return;
		}
		if (!canNavigate)
		{
			SystemSounds.Beep.Play();
			NLogger.Debug("BookReaderViewModel::OpenAndFocusBookAsync - Book not ready, ignoring request");
			return;
		}
		EnsureMediaPaused();
		if (bookService.GetLoadOptionAsync(CurrentBook.Id).Result == LoadOptions.TextOnly)
		{
			NLogger.Info("BookReaderViewModel::OpenAndFocusBookAsync - Switching to text and audio");
			await bookService.SavePreferenceAsync(CurrentBook.Id, LoadOptions.TextAndAudio);
		}
		else
		{
			NLogger.Info("BookReaderViewModel::OpenAndFocusBookAsync - Switching to text only");
			await bookService.SavePreferenceAsync(CurrentBook.Id, LoadOptions.TextOnly);
		}
		UpdateMediaBanner();
		FocusCommand?.Execute(null);
		EnsureMediaPlaying();
	}

	/// <summary>
	/// A failure beeps. After a successful move to the end of a page-based book, the current key is
	/// highlighted both by text range and by script.
	/// </summary>
	private void OnNavigationResult(bool success, BookNavigationType navigationType)
	{
		if (!success)
		{
			NLogger.Debug($"Navigation failed: {navigationType}");
			SystemSounds.Beep.Play();
			return;
		}
		NLogger.Info($"BookReaderViewModel::OnNavigationResult - Navigation command {navigationType} triggered");
		if (navigationType == EndNavigation && isPageBased)
		{
			PositionKey key = htmlDocument.GetCurrentKey();
			if (key != null)
			{
				NLogger.Debug($"BookReaderViewModel::OnNavigationResult - Highlighting {key.GetText()} at {key.GetStart()} - {key.GetEnd()}");
				HighlightText(key.GetId());
				ApplyHighlight(key);
			}
		}
	}

	/// <summary>
	/// A page-based book with a known current page always qualifies; otherwise, including a current
	/// page of -1, headings are needed. For example, a page-based book at page -1 with no headings
	/// returns false, so NavigateBookAsync passes end navigation to the navigator.
	/// </summary>
	private bool HasNavigableContent()
	{
		int currentPage = dolphinReader.GetBookPositionInfo()?.CurrentPage ?? 0;
		if (!isPageBased || currentPage == -1)
		{
			return bookInformation != null && bookInformation.HeadingCount != 0;
		}
		return true;
	}

	internal void ShowGenericError()
	{
		((IDialogService)fileManagerDialogService).ShowGenericMessageBox("Please wait while the book is closing...");
	}

	/// <summary>
	/// Takes the navigation lock, resets the view state and sends end-of-book requests that have
	/// content to NavigateToEndAsync; everything else goes to the navigator. A false result from
	/// the navigator releases the lock here; otherwise it stays taken until a navigation event
	/// handler releases it.
	/// </summary>
	public async Task NavigateBookAsync(BookNavigationType navigationType)
	{
		if (!canNavigate)
		{
			NLogger.Debug("BookReaderViewModel::ExecuteNavigationCommandAsync - Navigation locked - NavigationPageHistoryChangedEventArgs not reentered yet");
			return;
		}
		canNavigate = false;
		viewState.Reset();
		if (navigationType == EndNavigation && HasNavigableContent())
		{
			await NavigateToEndAsync();
		}
		else if (!(await bookNavigator.NavigateAsync(navigationType)))
		{
			canNavigate = true;
		}
	}

	/// <summary>
	/// Uses the same lock pattern as NavigateBookAsync for key presses; being async void, callers
	/// cannot await it.
	/// </summary>
	public async void OnKeyNavigationAsync(bool forward, Key key)
	{
		if (!canNavigate)
		{
			NLogger.Debug("BookReaderViewModel::OnKeyNavigationAsync - Navigation locked, key ignored");
			return;
		}
		canNavigate = false;
		viewState.Reset();
		if (!(await bookNavigator.HandleKeyAsync(forward, key)))
		{
			canNavigate = true;
		}
	}

	/// <summary>
	/// On success it waits up to 500 ms for the page to report text mode before releasing the lock,
	/// then passes the outcome to OnNavigationResult. NavigateToEndAsync also calls it directly to
	/// report its own result.
	/// </summary>
	private async Task OnBookNavigated(object sender, BookNavigationEventArgs args)
	{
		if (isClosing || disposed)
		{
			NLogger.Debug("BookReaderViewModel::OnBookNavigated - Wrapper events unsubscribed or Dispose() triggered, ignoring event");
			return;
		}
		if (args.Succeeded())
		{
			await Task.WhenAny(WaitForTextModeAsync(), Task.Delay(500));
			if (!canNavigate)
			{
				NLogger.Debug("BookReaderViewModel::OnBookNavigated - Navigation unlocked");
				canNavigate = true;
			}
		}
		OnNavigationResult(args.Succeeded(), args.GetNavigationType());
	}

	/// <summary>
	/// Player mode moves release the lock whether they succeed or not. Success first waits up to
	/// 500 ms for text mode, and failure beeps.
	/// </summary>
	private async Task OnModeNavigated(object sender, ReaderNavigationEventArgs args)
	{
		if (isClosing || disposed)
		{
			NLogger.Debug("BookReaderViewModel::OnNavigationPageHistoryChanged - Wrapper events unsubscribed or Dispose() triggered, ignoring event");
			return;
		}
		if (args.Succeeded())
		{
			await Task.WhenAny(WaitForTextModeAsync(), Task.Delay(500));
			NLogger.Info($"BookReaderViewModel::OnNavigationPageHistoryChanged - {args.GetNavigationMode()} begin");
		}
		else
		{
			NLogger.Debug($"Navigation failed: {args.GetNavigationMode()}");
			SystemSounds.Beep.Play();
		}
		if (!canNavigate)
		{
			canNavigate = true;
		}
	}

	/// <summary>
	/// Stores the position carried by the session's event unless closing has begun.
	/// </summary>
	private void OnSessionClosed(object sender, NotificationEventArgs args)
	{
		if (isClosing || disposed)
		{
			NLogger.Debug("BookReaderViewModel::OnJavascriptPositionChanged - Wrapper events unsubscribed or Dispose() triggered, ignoring event");
			return;
		}
		NLogger.Debug($"BookReaderViewModel::OnJavascriptPositionChanged - Position: {args.GetPosition()} - Value: {args.GetMessage()}");
		currentJavascriptPosition = args.GetPosition();
	}

	/// <summary>
	/// Pauses audio, then queues either a no-pages message or the go-to-page dialog, whose entry
	/// goes to OnPageNumberEntered.
	/// </summary>
	public void ShowPageNavigation()
	{
		EnsureMediaPaused();
		int pageCount = (bookInformation != null) ? bookInformation.Pages.Count : 0;
		NLogger.Info($"BookReaderViewModel::ShowPageNavigation - {pageCount} pages found in the book");
		if (pageCount == 0)
		{
			DispatcherHelper.Dispatcher.BeginInvoke(new Action(ShowNoPagesMessage), DispatcherPriority.Normal);
			return;
		}
		DispatcherHelper.Dispatcher.BeginInvoke(new Action(ShowGoToPageDialog));
	}

	/// <summary>
	/// Pages are matched by exact label text, so "12" finds a page labelled "12" but not one
	/// labelled "012". No match shows a message, and non-string input does nothing.
	/// </summary>
	private void OnPageNumberEntered(object value)
	{
		EnsureMediaPaused();
		string searchText = value as string;
		if (searchText != null)
		{
			PageInformation page = bookInformation.Pages.FirstOrDefault((PageInformation item) => item.Text == searchText);
			if (page != null)
			{
				viewState.Reset();
				dolphinReader.PagesNavigateTo(page.Position);
				return;
			}
			NLogger.Info("BookReaderViewModel::OnPageNumberEntered - Page not found");
			((IDialogService)fileManagerDialogService).ShowGenericMessageBox(UiStrings.PageNotFound());
		}
	}

	/// <summary>
	/// Without book information it beeps and unlocks. Page-based books go to the last page's
	/// position and others to the last heading. The outcome, or false on an exception, goes through
	/// OnBookNavigated like a navigator event.
	/// </summary>
	private async Task NavigateToEndAsync()
	{
		NLogger.Info("BookReaderViewModel::NavigateToEndAsync");
		if (bookInformation == null)
		{
			NLogger.Error("BookReaderViewModel::NavigateToEndAsync - No book information available");
			SystemSounds.Beep.Play();
			canNavigate = true;
			return;
		}
		try
		{
			dolphinReader.GetBookPositionInfo();
			bool navigated = false;
			if (isPageBased)
			{
				PageInformation lastPage = bookInformation.Pages.Last();
				NLogger.Debug($"BookReaderViewModel::NavigateToEndAsync - Last page: {lastPage.Text} at position {lastPage.Position}");
				navigated = dolphinReader.PagesNavigateTo(lastPage.Position);
				if (!navigated)
				{
					NLogger.Error("BookReaderViewModel::NavigateToEndAsync - Navigation to the last page failed");
				}
			}
			else
			{
				HeadingInformation lastHeading = bookInformation.TableOfContents.Last();
				NLogger.Debug($"BookReaderViewModel::NavigateToEndAsync - Last heading: {lastHeading.Name} at position {lastHeading.Position}");
				navigated = dolphinReader.HeadingsNavigateTo(lastHeading.Position);
				if (!navigated)
				{
					NLogger.Error("BookReaderViewModel::NavigateToEndAsync - Navigation to the last heading failed");
				}
			}
			await OnBookNavigated(this, new BookNavigationEventArgs(EndNavigation, navigated));
		}
		catch (Exception ex)
		{
			NLogger.Error("BookReaderViewModel::NavigateToEndAsync - Exception while navigating", ex);
			await OnBookNavigated(this, new BookNavigationEventArgs(EndNavigation, false));
		}
	}

	internal async Task<int?> ChangeSpeedAsync(bool increase)
	{
		return await player.ChangeSpeedAsync(increase);
	}

	/// <summary>
	/// True only when media is enabled and the player reports audio playing.
	/// </summary>
	internal bool IsPlaybackReady()
	{
		return IsMediaEnabled() && player.IsAudioPlaying();
	}

	internal void PlayMedia()
	{
		if (IsMediaEnabled())
		{
			player.Play();
		}
	}

	/// <summary>
	/// Both jumps use the stored time-jump mode and do nothing without media.
	/// </summary>
	internal void JumpAhead()
	{
		if (IsMediaEnabled())
		{
			player.JumpAhead(timeJumpNavigationMode);
		}
	}

	internal void JumpBack()
	{
		if (IsMediaEnabled())
		{
			player.JumpBack(timeJumpNavigationMode);
		}
	}

	/// <summary>
	/// Picks the mode the same way as RefreshNavigationModes and passes the direction to the
	/// player.
	/// </summary>
	internal void PlayMediaWithMode(bool forward)
	{
		if (IsMediaEnabled())
		{
			ReaderNavigationMode navigationMode = (IsTextAndAudioFormat() ? TextAndAudioNavigationMode : AudioNavigationMode);
			player.ApplyNavigationModeAsync(navigationMode, forward);
		}
	}

	/// <summary>
	/// Mirrors the player's state onto the play/pause icon unless closing.
	/// </summary>
	private void OnPlayerStateChanged(object sender, StateChangedEventArgs args)
	{
		if (isClosing || disposed)
		{
			NLogger.Debug("BookReaderViewModel::OnPlayerStateJsonMessage - Wrapper events unsubscribed or Dispose() triggered, ignoring event");
			return;
		}
		NLogger.Debug("BookReaderViewModel::OnPlayerStateJsonMessage - State: " + (args.IsPlaying() ? "playing" : "paused"));
		PlayPauseIcon = (args.IsPlaying() ? "hwclrd-pause" : "hwclrd-play");
	}

	/// <summary>
	/// Does nothing when media is off; a false from Play is only logged.
	/// </summary>
	public void EnsureMediaPlaying()
	{
		if (IsMediaEnabled() && !player.Play())
		{
			NLogger.Error("BookReaderViewModel::SetPlaybackMode() - Set playback mode failed");
		}
	}

	public void EnsureMediaPaused()
	{
		if (IsMediaEnabled() && !player.Pause())
		{
			NLogger.Error("BookReaderViewModel::SetPageMode() - Set page mode failed");
		}
	}

	/// <summary>
	/// A text-and-audio book has media unless its saved load option is TextOnly. Any other item
	/// depends on its format alone: audio-only and text-and-audio items have media, and other
	/// formats do not. So an issue in text-and-audio format always has media.
	/// </summary>
	private bool IsMediaEnabled()
	{
		if (CurrentBook != null && IsTextAndAudioFormat())
		{
			return bookService.GetLoadOptionAsync(CurrentBook.Id).Result != LoadOptions.TextOnly;
		}
		return FileFormat == AudioOnlyFormat || FileFormat == TextAndAudioFormat;
	}

	/// <summary>
	/// Pauses audio and opens the search dialog, whose previous and next commands reach RunSearch
	/// with searchUp set to true and false.
	/// </summary>
	internal void ShowSearchDialog()
	{
		EnsureMediaPaused();
		IFileManagerDialogService dialogService = fileManagerDialogService;
		Type viewItemModelType = typeof(SearchNavigateItemViewModel);
		string dialogTitle = strings.Search;
		NavigationParameters parameters = new NavigationParameters
		{
			{ SearchNavigateItemViewModel.SearchPreviousParam, new DelegateCommand(OnSearchUp) },
			{ SearchNavigateItemViewModel.SearchNextParam, new DelegateCommand(OnSearchDown) }
		};
		((IDialogService)dialogService).ShowDialog(viewItemModelType, dialogTitle, parameters, SizeToContent.WidthAndHeight, WindowStartupLocation.CenterOwner, false, false);
	}

	/// <summary>
	/// Steps only after ValidateSearch has started a search with results.
	/// </summary>
	public void RunSearch(string text, bool searchUp)
	{
		if (!ValidateSearch(text))
		{
			return;
		}
		NLogger.Debug($"BookReaderViewModel::ExecuteSearch - DiraSearchIsUp {searchUp}");
		viewState.Reset();
		if (searchUp)
		{
			session.FindPrevious();
		}
		else
		{
			session.FindNext();
		}
	}

	/// <summary>
	/// Blank text fails silently. Text the session rejects, or that has no results, clears the
	/// search and shows a message. A true result leaves the search started for FindNext and
	/// FindPrevious.
	/// </summary>
	public bool ValidateSearch(string text)
	{
		if (string.IsNullOrWhiteSpace(text))
		{
			return false;
		}
		if (!session.StartSearch(text))
		{
			session.ClearSearch();
			((IDialogService)fileManagerDialogService).ShowGenericMessageBox(UiStrings.InvalidSearchText());
			return false;
		}
		if (session.GetResultCount() == 0)
		{
			session.ClearSearch();
			((IDialogService)fileManagerDialogService).ShowGenericMessageBox(string.Format(strings.NoSearchResultsFor, text));
			return false;
		}
		return true;
	}

	public string GetSearchText()
	{
		return session.CurrentSearchText();
	}

	/// <summary>
	/// Without an earlier search, the dialog opens instead. Otherwise it steps to the previous
	/// result and says so when there is none.
	/// </summary>
	public void ContinueSearch()
	{
		if (string.IsNullOrEmpty(session.LastSearchText()))
		{
			ShowSearchDialog();
			return;
		}
		viewState.Reset();
		if (!session.FindPrevious())
		{
			((IDialogService)fileManagerDialogService).ShowGenericMessageBox(UiStrings.NoMoreResults());
		}
	}

	/// <summary>
	/// The forward counterpart of ContinueSearch, without resetting the view state.
	/// </summary>
	internal void ValidateAndSearch()
	{
		if (string.IsNullOrEmpty(session.LastSearchText()))
		{
			ShowSearchDialog();
		}
		else if (!session.FindNext())
		{
			((IDialogService)fileManagerDialogService).ShowGenericMessageBox(UiStrings.NoMoreResults());
		}
	}

	/// <summary>
	/// Saves a base64 payload held in a report's notes, which must start with a fixed prefix. When
	/// the notes split on commas into exactly two parts, a regex on the first part gives the file
	/// type and the second part is the payload. Otherwise the whole notes string is decoded with
	/// the default type.
	/// </summary>
	public async Task SaveEmbeddedResourceAsync(int pageIndex)
	{
		StatusReport report = htmlDocument.parser.GetReport(pageIndex) as StatusReport;
		if (report == null)
		{
			return;
		}
		string notes = report.notes;
		string content = notes ?? string.Empty;
		if (string.IsNullOrEmpty(notes) || !notes.StartsWith(StringResources.Decode(21328076)))
		{
			return;
		}
		string fileType = UiStrings.DefaultFileType();
		string[] parts = notes.Split(',', StringSplitOptions.None);
		if (parts.Length == 2)
		{
			Match match = Regex.Match(parts[0], StringResources.Decode(21328120));
			if (match.Success)
			{
				fileType = match.Groups[1].Value;
			}
			content = parts[1];
		}
		// The user picks the target from the user profile folder, with the report's file name,
		// minus its extension, offered as default.
		string fileName = await AskSaveFileNameAsync(report.GetFileName(), fileType);
		byte[] data = Convert.FromBase64String(content);
		await File.WriteAllBytesAsync(fileName, data);
	}

	public void Dispose()
	{
		DisposeCore(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Runs once: disposed is set in finally, so a later call does nothing even if the first one
	/// threw. It disposes the helpers and the session, then drops the book data and the view's
	/// commands.
	/// </summary>
	protected void DisposeCore(bool disposing)
	{
		if (!disposed & disposing)
		{
			try
			{
				htmlDocument?.Dispose();
				player?.Dispose();
				bookNavigator?.Dispose();
				session?.Dispose();
				navigationModeCatalog?.Dispose();
				bookInformation = null;
				bookContent = null;
				bookPageContent = null;
				headerTitle = null;
				pendingAction = null;
				currentSearchText = string.Empty;
				initialPosition = null;
				LoadHtmlCommand = null;
				FocusCommand = null;
				ExecuteScriptCommand = null;
				HighlightingCommand = null;
				CurrentBook = null;
				CurrentIssue = null;
			}
			catch (Exception ex)
			{
				NLogger.Error("BookReaderViewModel::Dispose - Exception while disposing " + ex.Message, ex);
			}
			finally
			{
				disposed = true;
			}
		}
	}

	/// <summary>
	/// Returns the path chosen in the save dialog, filtered to the given file type.
	/// </summary>
	private async Task<string> AskSaveFileNameAsync(string fileName, string fileType)
	{
		return await ((IDialogService)fileManagerDialogService).ShowSaveFileDialogAsync(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), Path.GetFileNameWithoutExtension(fileName), TextPatterns.BuildFileFilter(fileType), 0);
	}

	/// <summary>
	/// The media banner is visible exactly when IsMediaEnabled is true.
	/// </summary>
	private void UpdateMediaBanner()
	{
		ShowMediaBanner = ((!IsMediaEnabled()) ? Visibility.Collapsed : Visibility.Visible);
	}

	/// <summary>
	/// Only audio-only items with book information show a counter. The index is zero-based, so
	/// heading 2 of 10 shows "3 of 10". Empty page content receives the counter, content matching
	/// the counter pattern has it replaced, and other content is left alone.
	/// </summary>
	private void UpdateHeadingCounter()
	{
		if (FileFormat != AudioOnlyFormat || bookInformation == null)
		{
			return;
		}
		uint currentHeadingIndex = dolphinReader.GetBookPositionInfo()?.CurrentHeading ?? 0u;
		if (string.IsNullOrEmpty(BookPageContent))
		{
			BookPageContent = $"{currentHeadingIndex + 1u} of {bookInformation?.TableOfContents.Count}";
		}
		else if (ReaderPatterns.HeadingCounterRegex().IsMatch(BookPageContent))
		{
			BookPageContent = ReaderPatterns.HeadingCounterRegex().Replace(BookPageContent, $"{currentHeadingIndex + 1u} of {bookInformation?.TableOfContents.Count}");
		}
	}

	private void CheckLicense()
	{
		licensingManager.DoLicenseCheck(false);
	}

	/// <summary>
	/// Releases the navigation lock 4 seconds after OnDocumentLoaded starts it.
	/// </summary>
	private async Task SetReadyAfterDelayAsync()
	{
		await Task.Delay((int)TimeSpan.FromSeconds(4.0).TotalMilliseconds);
		canNavigate = true;
	}

	/// <summary>
	/// Takes the finished task only to fit ContinueWith, and closes the highlight window.
	/// </summary>
	private void ResetValidation(Task task)
	{
		isValidating = false;
	}

	private void ShowNoPagesMessage()
	{
		((IDialogService)fileManagerDialogService).ShowGenericMessageBox(UiStrings.NoPagesFound());
	}

	private void ShowGoToPageDialog()
	{
		IFileManagerDialogService dialogService = fileManagerDialogService;
		Type viewItemModelType = typeof(GenericTextEntryItemViewModel);
		string dialogTitle = UiStrings.GoToPage();
		NavigationParameters parameters = new NavigationParameters
		{
			{
				GenericTextEntryItemViewModel.ConfirmParam,
				new DelegateCommand(OnPageNumberEntered)
			}
		};
		((IDialogService)dialogService).ShowDialog(viewItemModelType, dialogTitle, parameters, SizeToContent.WidthAndHeight, WindowStartupLocation.CenterOwner, false, false);
	}

	/// <summary>
	/// Search-dialog commands; a non-string value becomes null, which ValidateSearch rejects
	/// without a message.
	/// </summary>
	private void OnSearchUp(object value)
	{
		RunSearch(value as string, true);
	}

	private void OnSearchDown(object value)
	{
		RunSearch(value as string, false);
	}

	/// <summary>
	/// Where each book read since the program started was closed, by book id.
	/// </summary>
	private static readonly Dictionary<string, double> savedPositions = [];

	/// <summary>
	/// The commands the book's context menu offers.
	/// </summary>
	internal ContextMenuHandlerBase CurrentContextMenu { get; }

	/// <summary>
	/// What the book's keys do.
	/// </summary>
	public IKeyboardHandler MenusVM { get; }

	/// <summary>
	/// The start position passed in, as a relative position; otherwise where the book was last
	/// closed, or its start.
	/// </summary>
	private double GetStartPosition()
	{
		// The text is parsed with the invariant culture and without thousands separators, so
		// "0.35" gives 0.35. "0,35" fails and falls back to the saved position for path, or 0 when
		// there is none.
		if (double.TryParse(initialPosition, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double start))
		{
			return start;
		}
		return savedPositions.TryGetValue(path, out double saved) ? saved : 0.0;
	}

	/// <summary>
	/// Overwrites any earlier entry for the same path; the table is static, so the value survives
	/// this view model.
	/// </summary>
	private void SaveReadingPosition(double position)
	{
		savedPositions[path] = position;
	}

	/// <summary>
	/// Reads the current heading live from the reader service; null when position info is missing.
	/// </summary>
	private uint? GetSavedHeadingIndex()
	{
		return dolphinReader.GetBookPositionInfo()?.CurrentHeading;
	}

	/// <summary>
	/// Passes the headings, the current heading as an int and the selection command to the heading
	/// menu.
	/// </summary>
	private void ShowHeadings(List<HeadingInformation> headings, uint currentHeading)
	{
		ShowMenuDialog(typeof(HeadingSelectionViewModel), UiStrings.IlilI1i111lI, new NavigationParameters
		{
			{ StringDecoder.bfz(21327881), headings },
			{ StringDecoder.bfz(21327913), (int)currentHeading },
			{ StringDecoder.bfz(21319777), new DelegateCommand(NavigateToHeading) }
		});
	}

	private void ShowNavigationModes(List<ReaderNavigationMode> modes, int selectedModeIndex)
	{
		ShowModeMenu(UiStrings.NavigationModesTitle(), modes, selectedModeIndex, OnNavigationModeSelected);
	}

	private void ShowTimeJumpModes(List<ReaderNavigationMode> modes, int selectedModeIndex)
	{
		ShowModeMenu(UiStrings.TimeJumpModesTitle(), modes, selectedModeIndex, OnTimeJumpModeSelected);
	}

	private void ShowPositionInfo(PositionRecord positionRecord)
	{
		ShowMenuDialog(typeof(WhereAmIDialogViewModel), strings.WhereAmI, new NavigationParameters { { WhereAmIDialogViewModel.SPECIAL_PARAMETER_BOOKMARK, positionRecord } });
	}

	private void ShowBookDetails(BookDetails bookDetails)
	{
		ShowMenuDialog(typeof(FileInfoDialogViewModel), UiStrings.cdu(), new NavigationParameters { { "data", bookDetails } });
	}

	/// <summary>
	/// The mode menu runs the command with the index of the mode chosen.
	/// </summary>
	private void ShowModeMenu(string menuTitle, List<ReaderNavigationMode> modes, int selectedModeIndex, Action<object> onSelected)
	{
		ShowMenuDialog(typeof(ReaderModeMenuViewModel), menuTitle, new NavigationParameters
		{
			{ NavigationParameter.AvailableReaders, modes },
			{ NavigationParameter.SelectedReadbackIndex, selectedModeIndex },
			{ NavigationParameter.ActionToTake, new DelegateCommand(onSelected) }
		});
	}

	/// <summary>
	/// Every menu dialog here sizes to its content and is centred on its owner.
	/// </summary>
	private void ShowMenuDialog(Type viewModelType, string dialogTitle, NavigationParameters parameters)
	{
		((IDialogService)fileManagerDialogService).ShowDialog(viewModelType, dialogTitle, parameters, SizeToContent.WidthAndHeight, WindowStartupLocation.CenterOwner, false, false);
	}
}
}
