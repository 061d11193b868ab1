/*
 * Installs update assets on request and reports every stage to the update monitor. PublishAssets
 * takes the caller's assets or, if there are none, checks for updates itself. It asks the user
 * first only when the connection is restricted and no pre-install check was requested. While
 * firmware is involved it blocks Windows shutdown, then runs the service's download-and-install
 * with callbacks that turn progress, restart and status text into monitor payloads. Any failure is
 * held until shutdown blocking, the cancellation source and the monitor are cleaned up, then
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using App.Menus;
using CommonLib.Models.Updates.Enums;
using CommonLib.Models.Updates.Payload;
using CommonLib.Services.Interfaces;
using CommonLib.Utils;
using Zaltaria.NLogger;
using UpdateLib.Extensions;
using UpdateLib.Models.Builds;
using UpdateLib.Models.Enums;
using UpdateLib.Services.Interfaces;

internal sealed class UpdateInstallViewModel : IAssetPublisher
{
	private readonly INetworkingService _networkingService;

	private readonly IUpdateService _updateService;

	private readonly IDialogService _dialogService;

	private readonly IUpdateMonitor _updateMonitor;

	private readonly DelegateCommand _statusCommand;

	private CancellationTokenSource _cancellationTokenSource;

	public UpdateInstallViewModel(IUpdateMonitor updateMonitor, INetworkingService networkingService, IUpdateService updateService, IDialogService dialogService)
	{
		_updateService = updateService;
		_networkingService = networkingService;
		_dialogService = dialogService;
		_updateMonitor = updateMonitor;
		// The command forwards status text from the update service to OnStatusMessage.
		_statusCommand = new DelegateCommand(OnStatusMessage, (Func<bool>)null);
	}

	private async Task<IEnumerable<IVersionableAsset>> AskToCheckForUpdatesAsync()
	{
		// Bridges the callback-based dialog to an awaitable result. Yes completes it with the
		// check's result or exception. No completes it with an empty set, which the caller reports
		// as nothing found.
		TaskCompletionSource<IEnumerable<IVersionableAsset>> completion = new TaskCompletionSource<IEnumerable<IVersionableAsset>>();
		_dialogService.ShowYesNoDialog(ResourceStrings.GetText029(), ResourceStrings.GetText030(), async delegate
		{
			try
			{
				IEnumerable<IVersionableAsset> result = await _updateService.CheckForUpdatesAsync(promptUser: false);
				completion.SetResult(result);
			}
			catch (Exception ex)
			{
				completion.SetException(ex);
			}
		}, delegate
		{
			completion.SetResult(Array.Empty<IVersionableAsset>());
		}, MessageBoxImage.Question, MessageBoxResult.Yes);
		return await completion.Task;
	}

	public async Task PublishAssets(IEnumerable<IVersionableAsset> assets, bool forceInstall, bool checkBeforeInstall = false)
	{
		// The caller's assets are used as given unless the sequence is empty.
		if (!assets.Any())
		{
			if (checkBeforeInstall)
			{
				// An explicit pre-install check skips the connection test and the prompt.
				assets = await _updateService.CheckForUpdatesAsync(promptUser: false);
			}
			else if (_networkingService.IsConnectionUnrestricted())
			{
				assets = await _updateService.CheckForUpdatesAsync(promptUser: false);
			}
			else
			{
				assets = await AskToCheckForUpdatesAsync();
			}
			// Returns before any shutdown block or monitor close when the check finds nothing.
			if (!assets.Any())
			{
				_dialogService.ShowGenericMessageBox(ResourceStrings.GetText077());
				return;
			}
		}
		// Only firmware builds make the install block shutdown and mark the session end as
		// requested.
		bool hasFirmware = assets.Any((IVersionableAsset asset) => asset is FirmwareBuild);
		// Stays 0 when there is no firmware or blocking failed; UnblockShutdown then only logs a
		// warning.
		nint windowHandle = 0;
		Exception ex = null;
		// The catch stores the exception instead of leaving, so the cleanup below runs after
		// failures too.
		try
		{
			if (hasFirmware)
			{
				windowHandle = BlockShutdown();
				ControlCenterApp.SetSessionEndRequested(true);
			}
			_cancellationTokenSource = new CancellationTokenSource();
			await _updateService.DownloadAndInstallAsync(assets, OnInstallProgress, OnRestart, _statusCommand, _cancellationTokenSource.Token, _updateMonitor.SendAsync, forceInstall, false);
			// A cancelled token skips the Completed report and the three-second delay.
			if (!_cancellationTokenSource.IsCancellationRequested)
			{
				await _updateMonitor.HandleAsync(new UpdateMonitorPayload
				{
					DownloadMessage = UpdateLib.Resources.strings.UpdateCompleted,
					State = UpdateMonitorState.UpdateCompleted,
					IsRestartRequired = _updateService.IsComputerRestartRequired
				});
				// Waits three seconds after the Completed report, before the shutdown block is
				// released and the monitor is closed.
				await Task.Delay(3000);
			}
		}
		catch (Exception ex2)
		{
			ex = ex2;
		}
		if (hasFirmware)
		{
			UnblockShutdown(windowHandle);
			ControlCenterApp.SetSessionEndRequested(false);
		}
		_cancellationTokenSource?.Dispose();
		_cancellationTokenSource = null;
		// Closes the monitor on success, cancellation and failure alike.
		await _updateMonitor.SetPausedAsync(true);
		if (ex != null)
		{
			// Rethrows with the original stack trace rather than a new one from this line.
			ExceptionDispatchInfo.Capture(ex).Throw();
		}
	}

	private void OnInstallProgress(IVersionableAsset asset, ProgressSteps step, double progress)
	{
		IUpdateMonitor updateMonitor = _updateMonitor;
		// The message is the step's resource text, a looked-up separator and the asset
		// description.
		string downloadMessage = step.ToResource() + StringLookup.GetString(-611990239) + asset.Description;
		updateMonitor.Handle(new UpdateMonitorPayload
		{
			DownloadMessage = downloadMessage,
			DownloadProgressText = $"{Math.Round(progress)}{StringLookup.GetString(-611987839)}",
			DownloadProgressValue = progress,
			State = step.ToUpdateMonitorState()
		});
	}

	/// <summary>
	/// Returns the main window handle only when a shutdown block reason was registered, and 0 when
	/// there is no main window or the call fails.
	/// </summary>
	private static nint BlockShutdown()
	{
		Window mainWindow = System.Windows.Application.Current?.MainWindow;
		if (mainWindow == null)
		{
			NLogger.Warn(StringLookup.GetString(-611980254), StringLookup.GetString(-611980316));
			return 0;
		}
		if (!mainWindow.IsVisible)
		{
			mainWindow.Show();
		}
		nint handle = new WindowInteropHelper(mainWindow).Handle;
		if (!WindowsApi.ShutdownBlockReasonCreate(handle, ResourceStrings.GetText054()))
		{
			NLogger.Warn($"{StringLookup.GetString(-611980437)}{WindowsApi.GetLastError()}", StringLookup.GetString(-611980316));
			return 0;
		}
		return handle;
	}

	private static void UnblockShutdown(nint windowHandle)
	{
		// A zero handle means no block was registered, so there is nothing to destroy.
		if (windowHandle == 0)
		{
			NLogger.Warn(StringLookup.GetString(-611980492), StringLookup.GetString(-611980316));
		}
		else if (!WindowsApi.ShutdownBlockReasonDestroy(windowHandle))
		{
			NLogger.Warn($"{StringLookup.GetString(-611980545)}{WindowsApi.GetLastError()}", StringLookup.GetString(-611980316));
		}
	}

	private void OnRestart()
	{
		_updateMonitor.Handle(new UpdateMonitorPayload
		{
			DownloadMessage = ResourceStrings.GetRestartingText(),
			State = UpdateMonitorState.Restarting
		});
	}

	private void OnStatusMessage(object parameter)
	{
		// Non-string parameters are ignored; the payload carries only the message, leaving state
		// and progress unset.
		if (parameter is string downloadMessage)
		{
			_updateMonitor.Handle(new UpdateMonitorPayload
			{
				DownloadMessage = downloadMessage
			});
		}
	}
}
