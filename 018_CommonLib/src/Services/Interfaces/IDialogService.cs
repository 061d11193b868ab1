/*
 * Lets view-model code ask for windows: dialogs chosen by view-model type, wait dialogs that run a
 * task, message and yes/no boxes, toasts, and file pickers. Only GetDialogWindow hands back a
 * Window; the other members return results or nothing.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

using CommonLib.Models;
using CommonLib.ViewModels;

namespace CommonLib.Services.Interfaces
{
    public interface IDialogService
    {
        /// <summary>
        /// Plain EventHandler, so subscribers get only the sender and EventArgs, not which window
        /// opened.
        /// </summary>
        event EventHandler WindowOpenedEvent;

        /// <summary>
        /// The sizing and windowLocation defaults are the enums' zero values, which is Manual for
        /// both.
        /// </summary>
        bool ShowDialog(Type viewModelType, String title, NavigationParameters navigationParameters = null, SizeToContent sizing = default, WindowStartupLocation windowLocation = default, bool closeOnDeactivation = false, bool preventOwnerSet = false);

        /// <summary>
        /// Generic form of ShowDialog; the constraint limits T to NavigationAwareViewModel subtypes
        /// at compile time.
        /// </summary>
        bool ShowNavigationAwareDialog<T>(String title, NavigationParameters navigationParameters = null, SizeToContent sizing = default, WindowStartupLocation windowLocation = default, bool closeOnDeactivation=false, bool preventOwnerSet = false) where T : NavigationAwareViewModel;

        /// <summary>
        /// Takes the same options as ShowDialog plus isNavigationAware, but returns the Window
        /// itself instead of a bool.
        /// </summary>
        Window GetDialogWindow(Type viewModelType, String title, NavigationParameters navigationParameters = null, SizeToContent sizing = default, WindowStartupLocation windowLocation = default, bool isCloseOnDeactivation = false, bool preventOwnerSet = false, bool isNavigationAware=false);

        bool ShowPleaseWaitDialog(String content, Func<Task> action);

        bool ShowPleaseWaitDialog(String content, Func<Task<bool>> task);

        /// <summary>
        /// The task receives a CancellationToken to observe so it can stop early.
        /// </summary>
        bool ShowCancellablePleaseWaitDialog(String content, Func<CancellationToken, Task> task, String title = null);

        Task CloseDialog(bool dialogResultIfNotSet = false);

        Task CloseDialog(String windowTitle, bool dialogResultIfNotSet = false);

        void ShowGenericMessageBox(String message);

        /// <summary>
        /// The default title is a single space, and image defaults to MessageBoxImage.None.
        /// </summary>
        bool ShowMessageDialog(String message, String title = " ", MessageBoxImage image = default);

        void ShowToastMessage(string message, string aumid = "", Windows.UI.Notifications.ToastNotificationPriority priority = Windows.UI.Notifications.ToastNotificationPriority.Default);

        Task<String> ShowFilePickerDialog(String origin, String filter, int filterIndex = 0, String title = null);

        String ShowSaveFileDialog(String origin, String defaultName, String filter, int filterIndex = 0);

        Task<String> ShowSaveFileDialogAsync(String origin, String defaultName, String filter, int filterIndex = 0);

        /// <summary>
        /// Returns a bool and also accepts optional onYes and onNo callbacks; defaultResult
        /// defaults to Yes.
        /// </summary>
        bool ShowYesNoDialog(String message, String title, Action onYes = null, Action onNo = null, MessageBoxImage image = default, MessageBoxResult defaultResult = MessageBoxResult.Yes);

        /// <summary>
        /// Returns a MessageBoxResult because three answers do not fit in a bool.
        /// </summary>
        MessageBoxResult ShowYesNoCancelDialog(String message, String title, MessageBoxResult defaultValue = MessageBoxResult.Yes);

        bool IsDialogWindowOpened(String windowTitle = null);

        bool SetWindowToForeground(String windowTitle);

        AbstractBaseViewModel InvokeViewModel(Type viewModelType);
    }
}
