/*
 * Supports a single running instance of the app. FindOtherInstance finds another process with the
 * same name, and ActivateWindow restores or brings forward a window. PostWakeMessage posts thread
 * message 1025 to another process. RunMessageLoop calls onWake when that number arrives, so the
 * two values must stay equal.
 */
using System;
using System.Diagnostics;
using System.Security.Principal;
using CommonLib.Utils;
using Zaltaria.NLogger;

internal static partial class ProcessWindowHelper
{
	/// <summary>
	/// Stops at the first process whose Id differs, so with several others only the first in array
	/// order is reported. On NotRunning, otherProcess is left as the current process.
	/// </summary>
	public static InstanceStatus FindOtherInstance(out Process otherProcess)
	{
		Process currentProcess = Process.GetCurrentProcess();
		Process[] processesByName = Process.GetProcessesByName(currentProcess.ProcessName);
		otherProcess = currentProcess;
		Process[] array = processesByName;
		foreach (Process process in array)
		{
			if (process.Id != currentProcess.Id)
			{
				otherProcess = process;
				if (!string.IsNullOrEmpty(process.MainWindowTitle))
				{
					return InstanceStatus.RunningWithWindow;
				}
				return InstanceStatus.RunningWithoutWindow;
			}
		}
		return InstanceStatus.NotRunning;
	}

	public static bool ActivateProcessWindow(Process process)
	{
		return process != null && ActivateWindow(process.MainWindowHandle);
	}

	/// <summary>
	/// A minimized window is only restored through ShowWindow. SetForegroundWindow is called only
	/// when the window is not minimized.
	/// </summary>
	public static bool ActivateWindow(nint handle)
	{
		if (WindowsApi.IsIconic(handle))
		{
			return WindowsApi.ShowWindow(handle, 9);
		}
		return WindowsApi.SetForegroundWindow(handle);
	}

	public static void RunMessageLoop(Action onWake)
	{
		WindowsApi.MSG msg = default;
		// Runs until GetMessage returns false. The wake message is still translated and dispatched
		// after onWake runs.
		while (WindowsApi.GetMessage(ref msg, IntPtr.Zero, 0u, 0u))
		{
			if (msg.message == 1025)
			{
				NLogger.Debug($"{StringLookup.GetString(-611990358)}{msg.message}", StringLookup.GetString(-611990387));
				onWake();
			}
			WindowsApi.TranslateMessage(ref msg);
			WindowsApi.DispatchMessage(ref msg);
		}
	}

	public static bool PostWakeMessage(Process process)
	{
		uint Msg = 1025u;
		// Targets the first thread listed for the process. The wake only has an effect if that
		// thread is running RunMessageLoop.
		return WindowsApi.PostThreadMessage((uint)process.Threads[0].Id, Msg, IntPtr.Zero, IntPtr.Zero);
	}

	public static void KillCurrentProcess()
	{
		Process.GetCurrentProcess().Kill();
	}
}
