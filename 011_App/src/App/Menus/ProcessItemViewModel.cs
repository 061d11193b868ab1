/*
 * Wraps one found window of a running process as a menu item whose title and icon come from that
 * process. The icon is resolved once at construction from the process's main module file and falls
 * back to the system's default application icon. Triggering the item activates the window by its
 * handle, while CloseMainWindow and KillProcess end the process: the first posts a close message
 * and the second terminates it, falling back to Process.Kill. Disposing the item disposes the
 * wrapped ProcessWindow, so the item owns it.
 */
using System;
using System.Windows.Media;
using CommonLib.Extensions;
using CommonLib.Utils;
using CommonLib.ViewModels;
using Zaltaria.NLogger;

namespace App.Menus;

/// <summary>
/// A menu item for listing found applications on system.
/// </summary>
public sealed class ProcessItemViewModel : AbstractBaseMenuItemViewModel, IDisposable
{
    /// <summary>
    /// Value of the Win32 WM_CLOSE message, which asks a window to close.
    /// </summary>
    private const int WM_CLOSE = 0x0010;

    /// <summary>
    /// Owned by this item and disposed in Dispose(true).
    /// </summary>
    private readonly ProcessWindow _processWindow;

    private bool _disposed;

    /// <summary>
    /// Computed once in the constructor and never refreshed.
    /// </summary>
    private readonly ImageSource? _imageSource;

    /// <summary>
    /// Constructor for <see cref="ProcessItemViewModel"/>
    /// </summary>
    /// <param name="processWindow">The applcation</param>
    public ProcessItemViewModel(ProcessWindow processWindow)
    {
        Title = processWindow.Title;
        // Must be assigned before LoadImage runs, because LoadImage reads the process through it;
        // Title is set first because the log messages use it.
        _processWindow = processWindow;
        _imageSource = LoadImage();
    }

    /// <summary>
    /// Gets the associated image of found application.
    /// </summary>
    public ImageSource? ImageSource => _imageSource;

    /// <summary>
    /// Loads the icon of the application, or the default application icon.
    /// </summary>
    private ImageSource? LoadImage()
    {
        // Any exception while reading the main module or its icon is swallowed and logged, and
        // control falls through to the default icon.
        try
        {
            if (_processWindow.GetProcess().MainModule is not null)
            {
                // Returns here whenever MainModule is present, even when the icon lookup yields
                // null.
                return IconLocator.GetIconFromPath(_processWindow.GetProcess().MainModule!.FileName)?.ToImageSource();
            }
        }
        catch
        {
            //we can't really do anything here, since the menu might be disposed at this momment
            NLogger.Warn(StringResources.GetString(-611977539) + Title.DisplayString + StringResources.GetString(-611977574), StringResources.GetString(-611977611));
        }

        // Reached when MainModule is null or the lookup above threw.
        NLogger.Info(StringResources.GetString(-611977760) + Title.DisplayString + StringResources.GetString(-611977791), StringResources.GetString(-611977611));
        return IconLocator.GetDefaultIcon(IconLocator.SIID_APPLICATION)?.ToImageSource();
    }

    /// <inheritdoc />
    public override void TriggerItem()
    {
        ProcessWindowHelper.ActivateWindow(_processWindow.GetWindowHandle());
    }

    /// <summary>
    /// Permform closing of the app.
    /// </summary>
    public void CloseMainWindow()
    {
        // PostMessage only queues the message and returns without waiting, so the result says
        // whether posting worked, not whether the app closed.
        var result = WindowsApi.PostMessage(_processWindow.GetWindowHandle(), WM_CLOSE, (IntPtr)45055, IntPtr.Zero);
        NLogger.Info(StringResources.GetString(-611977799) + Title.DisplayString + StringResources.GetString(-611977814) + _processWindow.GetWindowHandle() + StringResources.GetString(-611977830) + result, StringResources.GetString(-611977611));
    }

    /// <summary>
    /// Forcefully kill the application
    /// </summary>
    public void KillProcess()
    {
        try
        {
            // Terminates with exit code 1; any exception here moves on to the Process.Kill attempt
            // below.
            var result = WindowsApi.TerminateProcess(_processWindow.GetProcess().Handle, 1);
            NLogger.Info(StringResources.GetString(-611977857) + Title.DisplayString + StringResources.GetString(-611977814) + _processWindow.GetWindowHandle() + StringResources.GetString(-611977887) + result, StringResources.GetString(-611977611));
        }
        catch (Exception exception)
        {
            NLogger.Error(StringResources.GetString(-611977926) + Title.DisplayString + StringResources.GetString(-611977814) + _processWindow.GetWindowHandle() + StringResources.GetString(-611991096), exception, StringResources.GetString(-611977611));
            try
            {
                // Kill is tried only while the process is still running, and a failure there is
                // logged, not rethrown.
                if (_processWindow.GetProcess() is not null && !_processWindow.GetProcess().HasExited)
                {
                    _processWindow.GetProcess().Kill();
                }
            }
            catch (Exception killException)
            {
                NLogger.Error(StringResources.GetString(-611977972) + Title.DisplayString + StringResources.GetString(-611977791), killException, StringResources.GetString(-611977611));
            }
        }
    }

    /// <inheritdoc />
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        // Makes repeated Dispose calls do nothing.
        if (_disposed)
        {
            return;
        }

        if (disposing)
        {
            _processWindow.Dispose();
        }

        _disposed = true;
    }
}
