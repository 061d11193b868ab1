/*
 * Builds, shows and closes WPF dialog windows, file pickers, message boxes and toast notifications
 * for view models made by an injected factory. GetDialogWindow turns a view model type into a
 * window, and the Show methods run that window modally while tracking it in a shared list. The
 * close paths remove windows from that list on the dispatcher, and the Closed handler wired in
 * GetDialogWindow removes a window by its title. The please-wait variants start their task once
 * the dialog has loaded and close the dialog when the task ends. A UI Automation subscription made
 * at construction is re-raised through WindowOpenedEvent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using Zaltaria.NLogger;
using CommonLib.Models;
using CommonLib.Utils;
using Windows.UI.Notifications;
using Windows.Data.Xml.Dom;
using CommonLib.Views;
using CommonLib.ViewModels;
using CommonLib.Extensions;
using CommonLib.Services.Interfaces;
using CommonLib.Helpers;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using System.Windows.Automation;

namespace CommonLib.Services;

#pragma warning disable CS1591

public class DialogService : IDialogService
{
	private readonly INavigationService? _navigationService;

	protected readonly Func<Type, AbstractBaseViewModel> _viewModelFactory;

	/// <summary>
	/// Holds the dialogs opened by the Show methods. GetDialogWindow does not add to it, so a
	/// window built there but never shown is not tracked. The Show methods add to the list on the
	/// calling thread, and the close paths remove from it inside dispatcher calls.
	/// </summary>
	protected List<Window> _windows = new List<Window>();

	public event EventHandler WindowOpenedEvent;

	public DialogService(Func<Type, AbstractBaseViewModel> viewModelFactory, INavigationService navigationService)
	{
		_viewModelFactory = viewModelFactory;
		_navigationService = navigationService;
		// Listens for window-opened events on every direct child of the desktop root, which can
		// include windows of other processes. UI Automation calls handlers on its own threads, so
		// WindowOpenedEvent subscribers should not assume the dispatcher thread.
		Automation.AddAutomationEventHandler(WindowPattern.WindowOpenedEvent, AutomationElement.RootElement, TreeScope.Children, Automation_WindowOpenedEvent);
	}

	public Window GetDialogWindow(Type viewModelType, string title, NavigationParameters? navigationParameters = null, SizeToContent sizing = SizeToContent.Manual, WindowStartupLocation windowLocation = WindowStartupLocation.Manual, bool closeOnDeactivation = false, bool preventOwnerSet = false, bool isNavigationAware = false)
	{
		AbstractBaseViewModel viewModel = InvokeViewModel(viewModelType) ?? throw new InvalidOperationException("Couldn't find a compatible view for " + viewModelType.FullName);
		// This is read before the window is created, and it decides whether the main window can
		// become the owner.
		bool isMainWindowLoaded = Application.Current?.MainWindow?.IsLoaded ?? false;
		// The navigation-aware window is used only when the flag is set and the view model derives
		// from NavigationAwareViewModel. Otherwise the plain dialog window is used, even if the
		// flag is set.
		Window window = (isNavigationAware && viewModel is NavigationAwareViewModel vm) ? InternalGetNavigationAwareDialogWindow(vm, navigationParameters, title, sizing, windowLocation) : InternalGetDialogWindow(viewModel, title, sizing, windowLocation);
		// Closing removes the first tracked window whose title matches exactly. If two dialogs
		// share a title, this can remove the other one from the list.
		window.Closed += async delegate
		{
			await CloseDialog(title);
		};
		if (closeOnDeactivation)
		{
			window.Deactivated += async delegate
			{
				await CloseDialog(title);
			};
		}
		if (isMainWindowLoaded && !preventOwnerSet)
		{
			window.Owner = Application.Current?.MainWindow;
		}
		else
		{
			// When there is no owner, EnsureHandle creates the native handle before showing, so
			// the window long at index -8 can be set to zero. The 32-bit or pointer-sized API is
			// chosen to match the process bitness.
			IntPtr handle = new WindowInteropHelper(window).EnsureHandle();
			if (!Environment.Is64BitProcess)
			{
				WindowsApi.SetWindowLong(handle, -8, IntPtr.Zero);
			}
			else
			{
				WindowsApi.SetWindowLongPtr(handle, -8, IntPtr.Zero);
			}
		}
		AutomationProperties.SetName(window, title);
		if (viewModel is INavigationAware dialogDataAware)
		{
			// OnNavigatedTo runs after the window is built but before it is shown, so the view
			// model receives its parameters first. The parameters may be null.
			NavigationContext navigationContext = new NavigationContext
			{
				NavigationParameters = navigationParameters,
				ViewModel = viewModel
			};
			dialogDataAware.OnNavigatedTo(navigationContext);
		}
		return window;
	}

	protected virtual Window InternalGetDialogWindow(AbstractBaseViewModel viewModel, string title, SizeToContent sizing, WindowStartupLocation windowLocation)
	{
		// The same view model instance is used as both Content and DataContext.
		return new DialogWindow
		{
			Content = viewModel,
			Title = title,
			DataContext = viewModel,
			SizeToContent = sizing,
			WindowStartupLocation = windowLocation,
			ShowInTaskbar = false
		};
	}

	protected virtual Window InternalGetNavigationAwareDialogWindow(NavigationAwareViewModel viewModelType, NavigationParameters? navigationParameters, string title, SizeToContent sizing, WindowStartupLocation windowLocation)
	{
		return new NavigationAwareDialogWindow
		{
			Title = title,
			DataContext = new NavigationAwareDialogWindowViewModel(_navigationService, viewModelType, navigationParameters),
			SizeToContent = sizing,
			WindowStartupLocation = windowLocation,
			ShowInTaskbar = false
		};
	}

	public bool ShowNavigationAwareDialog<T>(string title, NavigationParameters? navigationParameters = null, SizeToContent sizing = SizeToContent.Manual, WindowStartupLocation windowLocation = WindowStartupLocation.Manual, bool closeOnDeactivation = false, bool preventOwnerSet = false) where T : NavigationAwareViewModel
	{
		Window window = GetDialogWindow(typeof(T), title, navigationParameters, sizing, windowLocation, closeOnDeactivation, preventOwnerSet, isNavigationAware: true);
		_windows.Add(window);
		// ShowDialog blocks until the window closes. A null result or a false result returns
		// false.
		bool? dialogResult = window?.ShowDialog();
		return dialogResult == true;
	}

	public bool ShowDialog(Type viewModelType, string title, NavigationParameters? navigationParameters = null, SizeToContent sizing = SizeToContent.Manual, WindowStartupLocation windowLocation = WindowStartupLocation.Manual, bool closeOnDeactivation = false, bool preventOwnerSet = false)
	{
		Window window = GetDialogWindow(viewModelType, title, navigationParameters, sizing, windowLocation, closeOnDeactivation, preventOwnerSet);
		_windows.Add(window);
		bool? dialogResult = window?.ShowDialog();
		return dialogResult == true;
	}

	public bool ShowPleaseWaitDialog(string content, Func<Task> task)
	{
		PleaseWaitDialogWindow dialog = new PleaseWaitDialogWindow(content);
		_windows.Add(dialog);
		// The task starts on Loaded so the dialog is on screen first. The finally block closes
		// only this dialog. If the task throws, the exception surfaces in
		// the async handler on the dispatcher, not to this caller.
		dialog.Loaded += async delegate
		{
			try
			{
				await task();
			}
			finally
			{
				await CloseWindow(dialog);
			}
		};
		bool? dialogResult = dialog.ShowDialog();
		return dialogResult == true;
	}

	public bool ShowPleaseWaitDialog(string content, Func<Task<bool>> task)
	{
		// This stays false if the task throws, so the dialog closes with false in that case.
		bool closeResult = false;
		PleaseWaitDialogWindow dialog = new PleaseWaitDialogWindow(content);
		_windows.Add(dialog);
		dialog.Loaded += async delegate
		{
			try
			{
				closeResult = await task();
			}
			finally
			{
				await CloseWindow(dialog, closeResult);
			}
		};
		bool? dialogResult = dialog.ShowDialog();
		return dialogResult == true;
	}

	public bool ShowCancellablePleaseWaitDialog(string content, Func<CancellationToken, Task> task, string? title = null)
	{
		CancellablePleaseWaitDialog dialog = new CancellablePleaseWaitDialog(content, title);
		// The dialog's token source is captured here and disposed in the finally block. Its token
		// is only valid while the task runs.
		CancellationTokenSource cts = dialog.Cts;
		_windows.Add(dialog);
		bool wasCancelled = false;
		dialog.Loaded += async delegate
		{
			try
			{
				// Only OperationCanceledException is caught. Any other exception still reaches the
				// finally block and then propagates in the Loaded handler.
				try
				{
					await task(cts.Token);
				}
				catch (OperationCanceledException)
				{
					wasCancelled = true;
				}
			}
			finally
			{
				cts.Dispose();
				// DialogResult is false only after a cancellation. A normal completion gives true.
				dialog.DialogResult = !wasCancelled;
				await CloseWindow(dialog);
			}
		};
		bool? dialogResult = dialog.ShowDialog();
		return dialogResult == true;
	}

	public virtual async Task<string> ShowFilePickerDialog(string origin, string filter, int filterIndex = 0, string? title = null)
	{
		// The picker runs on the dispatcher and returns the empty string when the user cancels.
		// With no title given, the localized Open string is used.
		return await DispatcherHelper.Dispatcher.InvokeAsync(delegate
		{
			OpenFileDialog openFileDialog = new OpenFileDialog
			{
				Title = (title ?? global::CommonLib.Resources.strings.Open),
				InitialDirectory = origin,
				Filter = filter,
				FilterIndex = filterIndex
			};
			bool fileChosen = openFileDialog.ShowDialog() == true;
			return fileChosen ? openFileDialog.FileName : string.Empty;
		});
	}

	public virtual string ShowSaveFileDialog(string origin, string defaultName, string filter, int filterIndex = 0)
	{
		SaveFileDialog saveFileDialog = new SaveFileDialog
		{
			InitialDirectory = origin,
			FileName = defaultName,
			Filter = filter,
			FilterIndex = filterIndex
		};
		// A cancelled or dismissed dialog returns the empty string, not null.
		return saveFileDialog.ShowDialog() == true ? saveFileDialog.FileName : string.Empty;
	}

	public async Task<string> ShowSaveFileDialogAsync(string origin, string defaultName, string filter, int filterIndex = 0)
	{
		return await DispatcherHelper.Dispatcher.InvokeAsync(() => ShowSaveFileDialog(origin, defaultName, filter, filterIndex));
	}

	public virtual bool ShowYesNoDialog(string message, string title, Action? onYes = null, Action? onNo = null, MessageBoxImage image = MessageBoxImage.None, MessageBoxResult defaultResult = MessageBoxResult.Yes)
	{
		// Only Yes and No are accepted as the default. Any other value throws before the dialog is
		// shown.
		if (defaultResult != MessageBoxResult.Yes && defaultResult != MessageBoxResult.No)
		{
			throw new ArgumentException("", "invalid");
		}
		MessageBoxResult yesNoResult = YesNoDialog.ShowYesNoDialog(message, title, image, defaultResult);
		if (yesNoResult == MessageBoxResult.Yes)
		{
			onYes?.Invoke();
			return true;
		}
		if (yesNoResult == MessageBoxResult.No)
		{
			onNo?.Invoke();
			return false;
		}
		// Any result other than Yes or No runs neither callback and counts as false.
		return false;
	}

	public MessageBoxResult ShowYesNoCancelDialog(string message, string title, MessageBoxResult defaultValue = MessageBoxResult.Yes)
	{
		return MessageBox.Show(message, title, MessageBoxButton.YesNoCancel, MessageBoxImage.Question, defaultValue);
	}

	public async Task CloseDialog(bool dialogResultIfNotSet = false)
	{
		await DispatcherHelper.Dispatcher.InvokeAsync(delegate
		{
			// The list is copied and cleared before closing. Closing raises Closed, whose handler
			// calls CloseDialog(title), so the list itself is never enumerated while it changes.
			List<Window> windowsToClose = _windows.ToList();
			_windows.Clear();
			foreach (Window window in windowsToClose)
			{
				DisposeAndClose(window, dialogResultIfNotSet);
			}
		});
	}

	public async Task CloseDialog(string windowTitle, bool dialogResultIfNotSet = false)
	{
		// A null or empty title closes every tracked window.
		if (string.IsNullOrEmpty(windowTitle))
		{
			await CloseDialog(dialogResultIfNotSet);
			return;
		}
		await DispatcherHelper.Dispatcher.InvokeAsync(delegate
		{
			// The title match here is exact and case-sensitive, unlike the lookups below. Only the
			// first match is closed, and its DataContext is not disposed.
			Window window = _windows.FirstOrDefault((Window z) => z.Title == windowTitle);
			if (window != null)
			{
				_windows.Remove(window);
				window.SafelyClose(dialogResultIfNotSet);
			}
		});
	}

	private async Task CloseWindow(Window window, bool dialogResultIfNotSet = false)
	{
		await DispatcherHelper.Dispatcher.InvokeAsync(delegate
		{
			_windows.Remove(window);
			DisposeAndClose(window, dialogResultIfNotSet);
		});
	}

	private static void DisposeAndClose(Window window, bool dialogResultIfNotSet)
	{
		// The DataContext is disposed before the window closes. For navigation-aware dialogs this
		// is the wrapper view model.
		if (window.DataContext is IDisposable dataContext)
		{
			dataContext.Dispose();
		}
		window.SafelyClose(dialogResultIfNotSet);
	}

	public AbstractBaseViewModel InvokeViewModel(Type viewModelType)
	{
		return _viewModelFactory(viewModelType);
	}

	public void ShowGenericMessageBox(string message)
	{
		DispatcherHelper.Dispatcher.Invoke(() => MessageBox.Show(message));
	}

	public bool ShowMessageDialog(string message, string title = " ", MessageBoxImage image = MessageBoxImage.None)
	{
		// A generic dialog that sizes to its content and centers on its owner. The title is passed
		// both as the window title and as a navigation parameter.
		bool closingResult = ShowDialog(typeof(GenericDialogViewModel), title, new NavigationParameters
		{
			{ GenericDialogViewModel.TitleParam, title },
			{ GenericDialogViewModel.MessageParam, message },
			{ GenericDialogViewModel.MessageBoxImageParam, image }
		}, SizeToContent.WidthAndHeight, WindowStartupLocation.CenterOwner);
		return closingResult;
	}

	public void ShowToastMessage(string message, string aumid = "", ToastNotificationPriority priority = ToastNotificationPriority.Default)
	{
		ActionHelper.SafeInvoke(delegate
		{
			// The ToastText02 template has two text elements. The message goes into the second
			// one, at index 1, and the first stays empty.
			XmlDocument content = ToastNotificationManager.GetTemplateContent(ToastTemplateType.ToastText02);
			content.GetElementsByTagName("text").Item(1).AppendChild(content.CreateTextNode(message));
			ToastNotification toastNotification = new ToastNotification(content)
			{
				ExpirationTime = DateTime.Now.AddSeconds(3.0),
				Priority = priority
			};
			// A blank AUMID uses the default notifier. Otherwise the toast is shown under the
			// given application ID.
			if (string.IsNullOrWhiteSpace(aumid))
			{
				ToastNotificationManager.CreateToastNotifier().Show(toastNotification);
			}
			else
			{
				ToastNotificationManager.CreateToastNotifier(aumid).Show(toastNotification);
			}
		}, delegate(Exception e)
		{
			NLogger.Warn("[DialogService.ShowToastMessage] " + e.Message);
			// If the toast fails, the message falls back to a message box, except while the
			// dispatcher is shutting down.
			if (!DispatcherHelper.Dispatcher.HasShutdownStarted)
			{
				ShowGenericMessageBox(message);
			}
		});
	}

	public bool IsDialogWindowOpened(string? windowTitle = null)
	{
		// A null or blank title returns whether any tracked window exists. A given title is
		// compared ordinally, ignoring case.
		if (!string.IsNullOrWhiteSpace(windowTitle))
		{
			return _windows.Any((Window z) => z.Title.Equals(windowTitle, StringComparison.OrdinalIgnoreCase));
		}
		return _windows.Count > 0;
	}

	public bool SetWindowToForeground(string windowTitle)
	{
		// The lookup is case-insensitive. The method returns false when no tracked window matches.
		Window? window = _windows.FirstOrDefault((Window z) => z.Title.Equals(windowTitle, StringComparison.OrdinalIgnoreCase));
		if (window != null)
		{
			SetForeground(window);
			return true;
		}
		return false;
	}

	private static void SetForeground(Window window)
	{
		// Handle is IntPtr.Zero if the window's native handle has not been created yet.
		IntPtr windowIntPointer = new WindowInteropHelper(window).Handle;
		bool result = WindowsApi.SetForegroundWindow(windowIntPointer);
		NLogger.Debug("Setting " + window.Title + " window to foreground has returned " + result);
	}

	private void Automation_WindowOpenedEvent(object sender, AutomationEventArgs e)
	{
		this.WindowOpenedEvent?.Invoke(sender, e);
	}
}
#pragma warning restore CS1591
