/*
 * Abstract base for menu view models tied to a native window handle and a hotkey handler. The
 * constructor subscribes to session ending and application exit, and both run the same hotkey
 * unregistration. HideWindow hides the window through the Win32 ShowWindow call.
 */
using CommonLib.Helpers;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using System;
using System.Windows;

namespace CommonLib.ViewModels
{
    public abstract class GlobalMenuViewModel : AbstractBaseMenuViewModel
    {
        /// <summary>
        /// Zero until a subclass or caller sets Hwnd, and HideWindow uses it as it is.
        /// </summary>
        private nint _hwnd;
        private HotKeyHandler _hotKeyHandler;
        public GlobalMenuViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            Microsoft.Win32.SystemEvents.SessionEnding += OnSessionEnding;
            Application.Current.Exit += OnExit;
        }

        public nint Hwnd { get => _hwnd; set { _hwnd = value; } }
        public HotKeyHandler HotKeyHandler { get => _hotKeyHandler; set { _hotKeyHandler = value; } }

        public void HideWindow()
        {
            // The ShowWindow return value is thrown away.
            _ = WindowsApi.ShowWindow(_hwnd, (int)WindowsApi.SW.SW_HIDE);
        }
        /// <summary>
        /// Setting the handler to null makes a second call do nothing, for example when both
        /// session ending and exit fire. If Unregister throws, the error is only logged and the
        /// handler is left set.
        /// </summary>
        protected void UnregisterHotKeyHandler()
        {
            try
            {
                HotKeyHandler?.Unregister();
                HotKeyHandler = null;
            }
            catch (Exception ex)
            {
                Zaltaria.NLogger.NLogger.Error($"Unable to unregister hotkey for HWND {Hwnd}", ex);
            }
        }
        private void OnSessionEnding(object sender, Microsoft.Win32.SessionEndingEventArgs e)
        {
            UnregisterHotKeyHandler();
        }
        private void OnExit(object sender, ExitEventArgs e)
        {
            UnregisterHotKeyHandler();
        }
    }
}
