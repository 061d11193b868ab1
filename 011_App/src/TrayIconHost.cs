/*
 * Owns the tray icon for the main window. Initialize resolves ControlCenterWindow from the host's
 * services and creates its native handle before the window is ever shown. It then makes the window
 * the application's main window and builds the NotifyIcon with a two-item context menu. A left
 * click and the first menu item both go to ShowMainWindow. The second item only hides the tray
 * icon, and the window stays as it is. Shutdown hides and disposes the icon, and returns early
 * once the icon is already gone.
 */
using App.Menus;
using CommonLib.Utils;
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Forms;
using Microsoft.Extensions.DependencyInjection;

#nullable enable

internal sealed class TrayIconHost : ILifecycle
{
	private NotifyIcon? notifyIcon;

	/// <summary>
	/// Stays null until Initialize runs. The null check in ShowMainWindow covers calls made before
	/// that.
	/// </summary>
	private ControlCenterWindow mainWindow = null!;

	private nint windowHandle;

	public void Initialize()
	{
		mainWindow = ControlCenterApp.GetHost().Services.GetRequiredService<ControlCenterWindow>();
		// EnsureHandle creates the window handle without showing the window, so ActivateWindow
		// gets a real handle even before the first Show.
		windowHandle = new WindowInteropHelper(mainWindow).EnsureHandle();
		System.Windows.Application.Current.MainWindow = mainWindow;
		CreateNotifyIcon();
	}

	public void Shutdown()
	{
		if (notifyIcon == null)
		{
			return;
		}
		// The icon is hidden before Dispose so it leaves the tray right away.
		notifyIcon!.Visible = false;
		notifyIcon.Dispose();
		notifyIcon = null;
	}

	private void CreateNotifyIcon()
	{
		// The icon path is relative to the application base directory. If the file is missing, the
		// Icon constructor throws and Initialize fails.
		var text = System.IO.Path.Combine(System.AppContext.BaseDirectory, StringLookup.GetString(-611984760), StringLookup.GetString(-611982732));
		notifyIcon = new NotifyIcon
		{
			Icon = new System.Drawing.Icon(text),
			Text = ResourceStrings.GetAppTitle(),
			Visible = true,
			ContextMenuStrip = CreateContextMenu()
		};
		notifyIcon.MouseUp += OnNotifyIconMouseUp;
	}

	private void OnNotifyIconMouseUp(object? sender, MouseEventArgs e)
	{
		if (e.Button == System.Windows.Forms.MouseButtons.Left)
		{
			ShowMainWindow();
		}
	}

	private ContextMenuStrip CreateContextMenu()
	{
		ContextMenuStrip contextMenuStrip = new ContextMenuStrip();
		contextMenuStrip.AccessibleName = ResourceStrings.GetText032();
		contextMenuStrip.AccessibleRole = AccessibleRole.MenuPopup;
		ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem(ResourceStrings.GetText094())
		{
			AccessibleName = ResourceStrings.GetText094(),
			AccessibleRole = AccessibleRole.MenuItem
		};
		ToolStripMenuItem toolStripMenuItem2 = new ToolStripMenuItem(ResourceStrings.GetText056())
		{
			AccessibleName = ResourceStrings.GetText056(),
			AccessibleRole = AccessibleRole.MenuItem
		};
		toolStripMenuItem.Click += OnShowClick;
		toolStripMenuItem2.Click += OnHideClick;
		contextMenuStrip.Opened += OnContextMenuOpened;
		ToolStripItemCollection items = contextMenuStrip.Items;
		items.Add(toolStripMenuItem);
		items.Add(toolStripMenuItem2);
		return contextMenuStrip;
	}

	public void ShowMainWindow()
	{
		// If the window is already active, nothing happens, and a hidden tray icon stays hidden.
		if (mainWindow != null && !mainWindow.IsActive)
		{
			if (!mainWindow.IsVisible)
			{
				// Goes through Application.Current.MainWindow, which Initialize set to mainWindow.
				System.Windows.Application.Current.MainWindow.Show();
			}
			ProcessWindowHelper.ActivateWindow(windowHandle);
			if (notifyIcon != null)
			{
				// Brings the icon back after the hide menu item removed it.
				notifyIcon.Visible = true;
			}
		}
	}

	private void HideNotifyIcon()
	{
		if (notifyIcon != null)
		{
			notifyIcon.Visible = false;
		}
	}

	private void OnContextMenuOpened(object? sender, EventArgs e)
	{
		ContextMenuStrip? menu = sender as ContextMenuStrip;
		if (menu != null)
		{
			// BeginInvoke puts off TakeFocus until the Opened handler has returned.
			menu.BeginInvoke(delegate
			{
				menu.AccessibilityObject.Select(AccessibleSelection.TakeFocus);
			});
		}
	}

	private void OnShowClick(object? sender, EventArgs e)
	{
		ShowMainWindow();
	}

	private void OnHideClick(object? sender, EventArgs e)
	{
		HideNotifyIcon();
	}
}
