/*
 * Builds hidden tool windows that appear on a global hotkey and hide instead of closing.
 * CreateDialog gets the window from the IDialogService resolved once from the app host, and forces
 * the window handle so the hotkey can bind to it. It hands the hotkey handler to a
 * GlobalMenuViewModel data context. CloseDialog unregisters that handler and detaches the closing
 * handler so the window can really close.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Input;
using System.Windows.Interop;
using App.Menus;
using CommonLib.Helpers;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using Zaltaria.NLogger;
using Microsoft.Extensions.DependencyInjection;

static class DialogWindowFactory
{
	private static readonly IDialogService DialogService;
	
	/// <summary>
	/// This runs in the static constructor, so the host must exist before this class is first used.
	/// </summary>
	static DialogWindowFactory() => DialogService = App.Menus.ControlCenterApp.GetHost().Services.GetRequiredService<IDialogService>();

	public static Window CreateDialog(Type typeOfWindow, string title, int modifierKeys, int key, Action<Window> callback)
	{
		Window window = DialogService.GetDialogWindow(typeOfWindow, title, null, SizeToContent.Manual, WindowStartupLocation.Manual, false, true, false); 
		window.Focusable = false;
		window.Visibility = Visibility.Collapsed;
		window.ResizeMode = ResizeMode.NoResize;
		window.Topmost = true;
		window.ShowInTaskbar = false;
		window.WindowStyle = WindowStyle.ToolWindow;
		// Losing focus hides the window, so it behaves like a popup.
		window.Deactivated += void (object? sender, EventArgs _) =>
		{
			window.Visibility = Visibility.Collapsed;
		};

		window.SetValue(KeyboardNavigation.TabNavigationProperty, KeyboardNavigationMode.None);
		window.SetValue(KeyboardNavigation.DirectionalNavigationProperty, KeyboardNavigationMode.None);
		window.SetValue(AutomationProperties.IsOffscreenBehaviorProperty, IsOffscreenBehavior.FromClip);

		// WindowClosing cancels every close, which is why CloseDialog removes it before calling
		// Close.
		window.Closing += WindowClosing;

		WindowInteropHelper helper = new(window);

		// The handle must exist before the hotkey handler is created, even though the window has
		// not been shown yet.
		helper.EnsureHandle();
		
		IntPtr hwnd = helper.Handle;

		try 
		{
			HotKeyHandler hotKeyHandler = new(hwnd, modifierKeys | 0x4000, key); 
			hotKeyHandler.OnHotKeyPressed += () =>
			{
				window.Visibility = Visibility.Visible;
				WindowsApi.SetForegroundWindow(hwnd);
				callback?.Invoke(window);
			};
			
			if (window.DataContext is GlobalMenuViewModel gmVm)
			{
				gmVm.Hwnd = hwnd;
				gmVm.HotKeyHandler = hotKeyHandler;
			}
		}
		catch (InvalidOperationException e)
		{
			// On failure the window is still returned, but without a working hotkey.
			NLogger.Error($"Cannot show {title} window. Perhaps it failed to register hotkey.", e, nameof(CreateDialog), 74);
			DialogService.ShowGenericMessageBox(string.Format(ResourceStrings.GetText057(), title));
		}

		return window;
	}

	private static void WindowDeactivate(object? sender, EventArgs args)
	{
		if (sender is Window wndw)
			wndw.Visibility = Visibility.Collapsed;
	}

	private static void WindowClosing(object? sender, System.ComponentModel.CancelEventArgs e)
	{
		if (sender is Window window)
		{
			e.Cancel = true;
			window.Visibility = Visibility.Collapsed;
		}
	}
	
	public static void CloseDialog(Window? w)
	{
		if (w is null) return;
		if (w.DataContext is GlobalMenuViewModel gmVm)
		{
			gmVm.HotKeyHandler?.Unregister();
			gmVm.HotKeyHandler = null;
		}

		w.Deactivated -= WindowDeactivate;
		w.Closing -= WindowClosing;

		w.Close();
	}
}
