/*
 * Wraps an IHidProtobuf handler so that each device request runs only while the handler reports
 * IsValid; otherwise an error is logged and a default value is returned or the call is skipped.
 * Each public method picks a message type or system event and passes a delegate to one of the two
 * RunIfConnected overloads. STM version info is cached in a VersionInfoCache guarded by a
 * single-slot semaphore, so concurrent callers do not query the device while the cache is
 * unexpired.
 */
using HidSharp;
using HidSharp.Reports;
using System;
using System.ComponentModel.Design;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using StmEncodeDecode;
using System.Timers;
using HidSharp.Reports.Input;
using HidSharp.Utility;
using STM32Communications.STM32.Interfaces;
using STM32Communications.HidInterface.Interfaces;
using STM32Communications.HidInterface.Enums;
using STM32Communications.Models.Versions;
using Zaltaria.NLogger;

internal sealed class STM32Interface : ISTM32Manager
{
	private readonly IHidProtobuf hidProtobufHandler;
	/// <summary>
	/// Null until the first successful STM version query, then kept and refreshed, never cleared;
	/// also read after the lock is released.
	/// </summary>
	private volatile VersionInfoCache? versionInfo;
	/// <summary>
	/// Initial and maximum count of 1, so only one caller at a time checks and refreshes the cache.
	/// </summary>
	private readonly SemaphoreSlim versionInfoLock;

	public STM32Interface(IHidProtobuf hidProtobuf)
	{
		hidProtobufHandler = hidProtobuf;
		versionInfoLock = new(1, 1);
	}

	/// <summary>
	/// Update the qwerty mode's braille table on the stm
	/// </summary>
	/// <param name="brailleTableCompressedBytes">buffer containing the compressed braille table</param>
	/// <param name="fnBrailleTablecompressedBytes">buffer containing the compressed fn braille table</param>
	/// <returns></returns>
	public async Task UpdateSTMBraille2QwertyAsync(byte[] brailleTableCompressedBytes, byte[] fnBrailleTablecompressedBytes)
	{
		// The two tables are sent in order, and each send checks the connection on its own; if the
		// first send throws, the fn table is not sent.
		await RunIfConnected(() => hidProtobufHandler.UpdateSTMBrailleToQwertyAsync(brailleTableCompressedBytes));

		await RunIfConnected(() => hidProtobufHandler.UpdateSTMFnBrailleToQwertyAsync(fnBrailleTablecompressedBytes));
	}

	public async Task<VersionInfoModel?> GetSTMVersionInfoAsync()
	{
		await versionInfoLock.WaitAsync();
		try
		{
			// An unexpired cache answers without touching the device.
			if (versionInfo is not null && !versionInfo.IsExpired())
			{
				return versionInfo.GetVersionInfo();
			}

			var versionModel = await RunIfConnected<VersionInfoModel?>(GetSTMVersionInfo, null);
			if (versionModel is not null)
			{
				// The first successful query builds the cache; later an expired cache is refilled
				// through Store. A null result leaves any stale cache in place, and that stale
				// value is still returned below.
				versionInfo ??= new VersionInfoCache(versionModel);
				if (versionInfo.IsExpired())
				{
					versionInfo.Store(versionModel);
				}
			}
		}
		catch (Exception ex)
		{
			// Exceptions are logged and not rethrown, so the method falls through and returns the
			// existing cache, possibly expired, or null.
			NLogger.Error(StmEncodeDecode.Resources.GetResource(14), ex, GetType().Name, 44);
		}
		finally
		{
			versionInfoLock.Release();
		}

		return versionInfo?.GetVersionInfo();
	}

	/// <summary>
	/// Method to request the version info form the NRF
	/// </summary>
	/// <returns></returns>
	public async Task<VersionInfoModel?> GetNRFVersionInfoAsync()
	{
		return await RunIfConnected<VersionInfoModel?>(GetNRFVersionInfo, null);
	}

	public async Task<string?> GetStmSerialNumberInfoAsync()
	{
		// A disconnected device returns string.Empty, and a null serial from a connected device
		// also becomes string.Empty through the ?? operator.
		return await RunIfConnected<string?>(GetStmSerialNumberInfo, string.Empty) ?? string.Empty;
	}

	public async Task<bool?> GetModifierKeysStatusAsync()
	{
		// The default for bool? is null, so a disconnected device yields null rather than false.
		return await RunIfConnected<bool?>(hidProtobufHandler.RequestModifierKeysStatusAsync, default);
	}

	public async Task SetModifierKeysAsync(bool enable)
	{
		await RunIfConnected(() => hidProtobufHandler.SendModifierKeysMessageAsync(enable));
	}

	public async Task SendShutdownSystemEventAsync()
	{
		await RunIfConnected(SendShutDown);
	}

	public async Task SendRestartSystemEventAsync()
	{
		await RunIfConnected(SendRestart);
	}

	public async Task SendLogoutSystemEventAsync()
	{
		await RunIfConnected(SendLogout);
	}

	public async Task SendLockSystemEventAsync()
	{
		await RunIfConnected(SendLock);
	}

	public async Task SendUnknownSystemEventAsync()
	{
		await RunIfConnected(SendUnknown);
	}

	/// <summary>
	/// The delegate is invoked only when the handler is valid; exceptions it throws propagate to
	/// the caller.
	/// </summary>
	private async Task<T> RunIfConnected<T>(Func<Task<T>> stmUpdateFunc, T defaultValue)
	{
		if (!hidProtobufHandler.IsValid)
		{
			NLogger.Error(Resources.GetResource(12), null, GetType().Name, 88);
			return defaultValue;
		}

		return await stmUpdateFunc();
	}

	/// <summary>
	/// The same connection check, used for sends that have no result.
	/// </summary>
	private async Task RunIfConnected(Func<Task> stmUpdateFunc)
	{
		if (!hidProtobufHandler.IsValid)
		{
			NLogger.Error(Resources.GetResource(12), null, GetType().Name, 99);
			return;
		}

		await stmUpdateFunc();
	}

	private Task<VersionInfoModel> GetSTMVersionInfo()
	{
		return hidProtobufHandler.RequestVersionInfoAsync(MessageType.STM_VERSION_INFO);
	}

	private Task<VersionInfoModel> GetNRFVersionInfo()
	{
		return hidProtobufHandler.RequestVersionInfoAsync(MessageType.NRF_VERSION_INFO);
	}

	private Task<string?> GetStmSerialNumberInfo()
	{
		return hidProtobufHandler.RequestStmSerialNumberAsync();
	}

	/// <summary>
	/// Each of these helpers maps one public event method to a single SystemEvents value.
	/// </summary>
	private Task SendShutDown()
	{
		return hidProtobufHandler.SendSystemEventMessageAsync(SystemEvents.SYSTEM_OFF);
	}

	private Task SendRestart()
	{
		return hidProtobufHandler.SendSystemEventMessageAsync(SystemEvents.SYSTEM_RESTART);
	}

	private Task SendLogout()
	{
		return hidProtobufHandler.SendSystemEventMessageAsync(SystemEvents.SYSTEM_LOGOFF);
	}

	private Task SendLock()
	{
		return hidProtobufHandler.SendSystemEventMessageAsync(SystemEvents.SYSTEM_LOCK);
	}

	private Task SendUnknown()
	{
		return hidProtobufHandler.SendSystemEventMessageAsync(SystemEvents.UNKNOWN_EVENT);
	}
}
