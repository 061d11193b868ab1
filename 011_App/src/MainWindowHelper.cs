/*
 * Brings the application's main window forward and reports whether it is active. Both run on the
 * dispatcher thread through synchronous Invoke calls.
 */
using System.Windows;
using CommonLib.Helpers;
using Zaltaria.NLogger;

internal sealed class MainWindowHelper : IStartable
{
	public void ActivateMainWindow()
	{
		DispatcherHelper.Dispatcher.Invoke(() =>
		{
			NLogger.Info(filePath: "ValidateUniqueWindow", lineNumber: 14, message: "Executing Action on Windows Thread to proceed to ValidateUniqueWindow");
      
			// A minimized window is restored as maximized, not to its former size.
			if (Application.Current.MainWindow is { WindowState: WindowState.Minimized })
				Application.Current.MainWindow.WindowState = WindowState.Maximized;
			Application.Current.MainWindow!.Activate();
		});
	}

	public bool IsMainWindowActive()
	{
		return DispatcherHelper.Dispatcher.Invoke(() => 
			Application.Current.MainWindow?.IsActive ?? false);
	}
}
