/*
 * Turns WPF key presses in the reader into actions on a BookReaderViewModel or into raised events.
 * Four handler groups each switch on the key and compare Keyboard.Modifiers for an exact match, so
 * Ctrl+Shift+G does not count as Ctrl+G. HandleKeyDownAsync joins them with ||, so once a group
 * returns true the later ones are not called. Some shortcuts only raise one of three private
 * events, whose listeners are added and removed through paired methods.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using CommonLib;
using CommonLib.Helpers;
using App.Bookshelf;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using NLog;

internal abstract class NavigationKeyHandler : IKeyboardHandler
{
	/// <summary>
	/// May be null; most groups check it first and then report every key as unhandled.
	/// </summary>
	protected readonly BookReaderViewModel navigator;

	/// <summary>
	/// Raised by Ctrl+Shift+A; filled through the AddKeyDownHandler overload that takes a plain
	/// EventHandler.
	/// </summary>
	private EventHandler? _back;

	/// <summary>
	/// Raised with First or Last by Ctrl+Home and Ctrl+End; filled through the generic
	/// AddKeyDownHandler overload.
	/// </summary>
	private EventHandler<BookNavigationType>? _nav;

	/// <summary>
	/// Raised by Shift+F10; filled through RegisterKeyHandler.
	/// </summary>
	private EventHandler? _open;

	protected NavigationKeyHandler(BookReaderViewModel navigator)
	{
		this.navigator = navigator;
	}

	/// <summary>
	/// Tries navigation, then the accessibility keys, the menus and the media keys; a subclass
	/// sets an order of its own.
	/// </summary>
	public virtual async Task<bool> HandleKeyDownAsync(KeyEventArgs e)
	{
		// Because || short-circuits, Ctrl+P is claimed by the accessibility group as a no-op and
		// never reaches the plain-P media action in the last group.
		return await HandleNavigationKeyAsync(e) || HandleShortcutKey(e) || await HandleMenuKeyAsync(e) || HandleDefaultKey(e);
	}

	public async Task<bool> HandleKeyDown(KeyEventArgs e)
	{
		if (navigator == null)
		{
			return false;
		}
		// J, K, L, N and P act only with no modifier held; with any modifier they break out and
		// the method returns false.
		switch (e.Key)
		{
		case Key.J:
			if (Keyboard.Modifiers != ModifierKeys.None)
			{
				break;
			}
			navigator.JumpAhead();
			return true;
		case Key.K:
			if (Keyboard.Modifiers != ModifierKeys.None)
			{
				break;
			}
			navigator.PlayMedia();
			return true;
		case Key.L:
			if (Keyboard.Modifiers != ModifierKeys.None)
			{
				break;
			}
			navigator.JumpBack();
			return true;
		case Key.N:
			if (Keyboard.Modifiers != ModifierKeys.None)
			{
				break;
			}
			navigator.PlayMediaWithMode(true);
			return true;
		case Key.P:
			if (Keyboard.Modifiers != ModifierKeys.None)
			{
				break;
			}
			navigator.PlayMediaWithMode(false);
			return true;
		// With Shift or no modifier T switches modes; with any other modifiers it still returns
		// true, though through HandleKeyDownAsync Ctrl+T is taken earlier by HandleSystemKeyDown.
		case Key.T:
			if (Keyboard.Modifiers == ModifierKeys.Shift)
			{
				navigator.RefreshTimeJumpModes();
			}
			else if (Keyboard.Modifiers == ModifierKeys.None)
			{
				navigator.RefreshNavigationModes();
			}
			return true;
		case Key.OemPlus:
		case Key.Add:
			if (Keyboard.Modifiers == ModifierKeys.Control)
			{
				// ChangeSpeedAsync may return a page number, which is announced as a UI Automation
				// notification on the main window only while playback is not ready.
				int? page = await navigator.ChangeSpeedAsync(true);
				if (page.HasValue && !navigator.IsPlaybackReady())
				{
					UIAutomationHelper.RaiseNotification(string.Format(UiStrings.PageXOfY(), page), Application.Current.MainWindow, "PageReportNotification");
				}
				return true;
			}
			break;
		case Key.OemMinus:
		case Key.Subtract:
			if (Keyboard.Modifiers == ModifierKeys.Control)
			{
				int? page = await navigator.ChangeSpeedAsync(false);
				if (page.HasValue && !navigator.IsPlaybackReady())
				{
					UIAutomationHelper.RaiseNotification(string.Format(UiStrings.PageXOfY(), page), Application.Current.MainWindow, "PageReportNotification");
				}
				return true;
			}
			break;
		default:
			return false;
		}
		return false;
	}

	public async Task<bool> HandleSystemKeyDown(KeyEventArgs e)
	{
		if (navigator == null)
		{
			return false;
		}
		switch (e.Key)
		{
		// Ctrl+Home and Ctrl+End only raise the navigation event; with no listener nothing
		// happens, but the key still counts as handled.
		case Key.End:
			if (Keyboard.Modifiers != ModifierKeys.Control)
			{
				break;
			}
			_nav?.Invoke(this, BookNavigationType.Last);
			return true;
		case Key.Home:
			if (Keyboard.Modifiers != ModifierKeys.Control)
			{
				break;
			}
			_nav?.Invoke(this, BookNavigationType.First);
			return true;
		case Key.A:
			if (Keyboard.Modifiers != (ModifierKeys.Control | ModifierKeys.Shift))
			{
				break;
			}
			// Ctrl+Shift+A falls through as unhandled unless the book is in text-and-audio format.
			if (!navigator.IsTextAndAudioFormat())
			{
				break;
			}
			_back?.Invoke(this, EventArgs.Empty);
			return true;
		case Key.G:
			if (Keyboard.Modifiers != ModifierKeys.Control)
			{
				break;
			}
			navigator.ShowPageNavigation();
			return true;
		case Key.I:
			if (Keyboard.Modifiers != ModifierKeys.Control)
			{
				break;
			}
			navigator.UpdateBookInfo();
			return true;
		case Key.T:
			if (Keyboard.Modifiers != ModifierKeys.Control)
			{
				break;
			}
			navigator.UpdateTableOfContents();
			return true;
		case Key.W:
			if (Keyboard.Modifiers != ModifierKeys.Control)
			{
				break;
			}
			navigator.UpdatePositionInfo();
			return true;
		case Key.F10:
			if (Keyboard.Modifiers != ModifierKeys.Shift)
			{
				break;
			}
			_open?.Invoke(this, EventArgs.Empty);
			return true;
		// WPF can report F10 as Key.System with the real key in SystemKey, so Shift+F10 is matched
		// in both forms.
		case Key.System:
			if (e.SystemKey != Key.F10 || Keyboard.Modifiers != ModifierKeys.Shift)
			{
				break;
			}
			_open?.Invoke(this, EventArgs.Empty);
			return true;
		// Escape is handled with any modifiers held.
		case Key.Escape:
			await navigator.RecoverFromLoadFailureAsync();
			return true;
		}
		return false;
	}

	public async Task<bool> HandleAccessibilityKeyActions(KeyEventArgs e)
	{
		// Ctrl+C, V, X and P and every Enter are claimed without doing anything, so later groups
		// never see them; only the Alt+F4 branch needs the navigator.
		switch (e.Key)
		{
		case Key.C:
		case Key.V:
		case Key.X:
		case Key.P:
			if (Keyboard.Modifiers != ModifierKeys.Control)
			{
				break;
			}
			return true;
		case Key.Enter:
			return true;
		case Key.System:
		case Key.F4:
			// Alt+F4 may arrive as Key.System with SystemKey F4 or as plain F4; either form, with
			// only Alt held and a navigator present, recovers and then shuts the application down.
			if ((e.Key == Key.System && e.SystemKey != Key.F4) || Keyboard.Modifiers != ModifierKeys.Alt || navigator == null)
			{
				break;
			}
			// The recovery is awaited before Shutdown is requested.
			await navigator.RecoverFromLoadFailureAsync();
			Application.Current.Shutdown();
			return true;
		}
		return false;
	}

	public async Task<bool> HandleDefaultKeyActions(KeyEventArgs e)
	{
		if (navigator == null)
		{
			return false;
		}
		// Paging keys take no modifier; heading and paragraph moves need Ctrl with Down/Up and
		// Right/Left.
		switch (e.Key)
		{
		case Key.PageDown:
			if (Keyboard.Modifiers != ModifierKeys.None)
			{
				break;
			}
			await navigator.NavigateBookAsync(BookNavigationType.NextPage);
			return true;
		case Key.PageUp:
			if (Keyboard.Modifiers != ModifierKeys.None)
			{
				break;
			}
			await navigator.NavigateBookAsync(BookNavigationType.PreviousPage);
			return true;
		case Key.Down:
			if (Keyboard.Modifiers != ModifierKeys.Control)
			{
				break;
			}
			await navigator.NavigateBookAsync(BookNavigationType.NextHeading);
			return true;
		case Key.Up:
			if (Keyboard.Modifiers != ModifierKeys.Control)
			{
				break;
			}
			await navigator.NavigateBookAsync(BookNavigationType.PreviousHeading);
			return true;
		case Key.Right:
			if (Keyboard.Modifiers != ModifierKeys.Control)
			{
				break;
			}
			await navigator.NavigateBookAsync(BookNavigationType.NextParagraph);
			return true;
		case Key.Left:
			if (Keyboard.Modifiers != ModifierKeys.Control)
			{
				break;
			}
			await navigator.NavigateBookAsync(BookNavigationType.PreviousParagraph);
			return true;
		case Key.F:
			if (Keyboard.Modifiers != ModifierKeys.Control)
			{
				break;
			}
			navigator.ShowSearchDialog();
			return true;
		// Plain F3 continues the last search and Shift+F3 runs ValidateAndSearch; other modifiers
		// leave the key unhandled.
		case Key.F3:
			if (Keyboard.Modifiers == ModifierKeys.None)
			{
				navigator.ContinueSearch();
				return true;
			}
			if (Keyboard.Modifiers != ModifierKeys.Shift)
			{
				break;
			}
			navigator.ValidateAndSearch();
			return true;
		default:
			return false;
		}
		return false;
	}

	/// <summary>
	/// The delegate type picks the event: a plain EventHandler joins the Ctrl+Shift+A event,
	/// EventHandler&lt;BookNavigationType&gt; the Home/End one.
	/// </summary>
	public void AddKeyDownHandler(EventHandler handler) => _back += handler;

	public void RemoveKeyDownHandler(EventHandler handler) => _back -= handler;

	public void AddKeyDownHandler(EventHandler<BookNavigationType> handler) => _nav += handler;

	public void RemoveKeyDownHandler(EventHandler<BookNavigationType> handler) => _nav -= handler;

	public void RegisterKeyHandler(EventHandler handler) => _open += handler;

	public void UnregisterKeyHandler(EventHandler handler) => _open -= handler;

	/// <summary>
	/// Public entry to the menu group, which is HandleSystemKeyDown.
	/// </summary>
	public Task<bool> HandleMenuKeysAsync(KeyEventArgs e) => HandleMenuKeyAsync(e);

	/// <summary>
	/// The handlers read the modifiers from the keyboard when they need them, so nothing is kept.
	/// </summary>
	protected void TrackModifiers(KeyEventArgs e)
	{
	}

	protected void PrepareKey(KeyEventArgs e) => TrackModifiers(e);

	protected Task<bool> HandleNavigationKeyAsync(KeyEventArgs e) => HandleDefaultKeyActions(e);

	protected Task<bool> HandleMenuKeyAsync(KeyEventArgs e) => HandleSystemKeyDown(e);

	/// <summary>
	/// Routes to the same HandleSystemKeyDown as HandleMenuKeyAsync.
	/// </summary>
	protected Task<bool> HandleBookmarkKeyAsync(KeyEventArgs e) => HandleSystemKeyDown(e);

	/// <summary>
	/// Bridges an async group into the synchronous || chain through IsHandled.
	/// </summary>
	protected bool HandleShortcutKey(KeyEventArgs e) => IsHandled(HandleAccessibilityKeyActions(e));

	/// <summary>
	/// J with no modifier completes at once and yields true, while Ctrl+Plus may still be awaiting
	/// ChangeSpeedAsync and is then counted as handled.
	/// </summary>
	protected bool HandleDefaultKey(KeyEventArgs e) => IsHandled(HandleKeyDown(e));

	protected bool HandleRemainingKey(KeyEventArgs e) => HandleDefaultKey(e);

	/// <summary>
	/// A key whose action is still running counts as handled; the action goes on by itself.
	/// </summary>
	private static bool IsHandled(Task<bool> action) => !action.IsCompleted || action.Result;
}
