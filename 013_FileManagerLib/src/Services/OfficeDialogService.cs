/*
 * Builds the dialog windows for this dialog service. The inherited dialog machinery calls
 * InternalGetDialogWindow to get a tool-style window that shows the view model as both its content
 * and its data context and stays out of the taskbar. When a host sets ParentWindowHandle to a
 * handle that WindowsApi.IsWindow accepts, each new window is owned by that native window.
 * GetLastDialogWindowHandle reads the newest entry of the inherited _windows collection.
 */
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using CommonLib.ViewModels;
using FileManagerLib.Services.Interface;
using FileManagerLib.ViewModels;
using FileManagerLib.Views;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace FileManagerLib.Services
{
    /// <summary>
    /// Initializes a new instance of the OfficeDialogService class.
    /// </summary>
    /// <param name="viewModelFactory">
    /// The factory for creating view models.
    /// </param>
    /// <param name="navigationService">
    /// The navigation service for dialog navigation.
    /// </param>
    public class OfficeDialogService(Func<Type, AbstractBaseViewModel> viewModelFactory, INavigationService navigationService) : 
        FileManagerDialogService(viewModelFactory, navigationService), IOfficeDialogService
    {
        /// <summary>
        /// Starts at IntPtr.Zero, so no owner is set until a host assigns a handle.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IntPtr _parentWindowHandle = IntPtr.Zero;

        /// <inheritdoc/>
        public IntPtr ParentWindowHandle
        {
            get { return _parentWindowHandle; }
            set { _parentWindowHandle = value; }
        }

        /// <inheritdoc/>
        protected override Window InternalGetDialogWindow(AbstractBaseViewModel viewModel, string title, SizeToContent sizing, WindowStartupLocation windowLocation)
        {
            OfficeDialogWindow window = new()
            {
                Content = viewModel,
                Title = title,
                DataContext = viewModel,
                SizeToContent = sizing,
                WindowStartupLocation = windowLocation,
                WindowStyle = WindowStyle.ToolWindow,
                ShowInTaskbar = false
            };

            if (viewModel is YesNoDialogViewModel)
            {
                window.WindowStyle = window.WindowStyle;
            }

            // The handle is checked each time a window is created, so a handle that no longer
            // passes the check is not assigned as owner.
            if (WindowsApi.IsWindow(ParentWindowHandle))
            {
                new WindowInteropHelper(window).Owner = ParentWindowHandle;
            }

            return window;
        }

        /// <inheritdoc/>
        public IntPtr? GetLastDialogWindowHandle()
        {
            // Returns null when _windows is empty or its last entry is null. Otherwise it returns
            // the native handle, which WindowInteropHelper gives as zero for a window whose handle
            // has not been created yet.
            return _windows.LastOrDefault() == null ? null : new WindowInteropHelper(_windows.LastOrDefault()).Handle;
        }
    }
}
