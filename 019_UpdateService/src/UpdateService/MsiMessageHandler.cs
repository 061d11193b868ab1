/*
 * Carries out one MSI request. It checks that the package exists, runs the installer with at most
 * one repair and retry, and for a successful install or upgrade starts the application for the
 * logged-on user. Processes are created through MsiMessageExtensions with the injected process
 * service. Each path ends by reporting an integer result through the listener's SendResult.
 */
using System.ServiceProcess;
using CommonLib.Constants;
using CommonLib.Extensions;
using CommonLib.Models.PipeMessages.Msi;
using CommonLib.Services.Processes.Interfaces;
using Zaltaria.NLogger;

namespace UpdateService;

internal sealed class MsiMessageHandler(IProcessService processService, IUpdateListener updateListener)
    : IAsyncMessageHandler<MsiMessage>, IDisposable
{
    private readonly IUpdateListener _updateListener = updateListener;

    public async Task HandleAsync(MsiMessage message, CancellationToken cancellationToken = default)
    {
        NLogger.Info(StringTable.dje_zG3ZYTM5X_ejd(1905611557) + message.AppId);

        // A missing package is reported as 1619 without running any process or stopping the
        // listener.
        if (!File.Exists(message.MsiPath))
        {
            NLogger.Error(StringTable.dje_zG3ZYTM5X_ejd(1905611691) + message.MsiPath);
            _updateListener.SendResult(1619);
            return;
        }

        try
        {
            // For uninstall the listener is stopped before the installer starts, so it stops
            // taking new messages for the rest of the run.
            if (message.Action == MsiAction.Uninstall)
            {
                _updateListener.Stop();
            }

            var exitCode = RunInstaller(message);
            // The launch result replaces the installer's exit code, so 0 is reported only when
            // both succeed. For example, if the install returns 0 but the registry key is missing,
            // -2 is reported.
            if (exitCode == 0 && message.Action is MsiAction.Install or MsiAction.Upgrade)
            {
                NLogger.Info(StringTable.dje_zG3ZYTM5X_ejd(1905611764) + message.Action + StringTable.dje_zG3ZYTM5X_ejd(1905611719));
                // Only an upgrade passes arguments to the launched application, built around the
                // package path; an install passes an empty string.
                var arguments = message.Action == MsiAction.Upgrade ? StringTable.dje_zG3ZYTM5X_ejd(1905611287) + message.MsiPath + StringTable.dje_zG3ZYTM5X_ejd(1905611295) : string.Empty;
                exitCode = LaunchApplication(message.AppId, arguments);
            }

            NLogger.Info($"{StringTable.dje_zG3ZYTM5X_ejd(1905611274)}{exitCode}");
            _updateListener.SendResult(exitCode);
        }
        catch (Exception ex)
        {
            // Any exception from the installer or the launch is reported as -1.
            NLogger.Error(StringTable.dje_zG3ZYTM5X_ejd(1905611333), ex);
            _updateListener.SendResult(-1);
        }
    }

    /// <summary>
    /// Runs the install process. If it returns MsiInstallationErrorExitCode, runs a repair; if the
    /// repair returns 0, runs the install once more and returns that code with no further retry.
    /// Otherwise the repair's code is returned, so a caller may see a repair code rather than an
    /// install code.
    /// </summary>
    private int RunInstaller(MsiMessage message)
    {
        var exitCode = MsiMessageExtensions.CreateInstallProcess(message, processService).StartAndWaitForExit();
        if (exitCode != ProcessConstants.MsiInstallationErrorExitCode)
        {
            return exitCode;
        }

        NLogger.Info(StringTable.dje_zG3ZYTM5X_ejd(1905611440));
        var repairExitCode = MsiMessageExtensions.CreateRepairProcess(message, processService).StartAndWaitForExit();
        if (repairExitCode == 0)
        {
            NLogger.Info(StringTable.dje_zG3ZYTM5X_ejd(1905614128));
            return MsiMessageExtensions.CreateInstallProcess(message, processService).StartAndWaitForExit();
        }
        NLogger.Warn(StringTable.dje_zG3ZYTM5X_ejd(1905614191));

        return repairExitCode;
    }

    private static int LaunchApplication(string appId, string arguments)
    {
        try
        {
            // The value named by appId under this key holds the path of the executable to start.
            using var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(StringTable.dje_zG3ZYTM5X_ejd(1905608626));
            if (key == null)
            {
                NLogger.Error(StringTable.dje_zG3ZYTM5X_ejd(1905614215));
                return -2;
            }

            var path = key.GetValue(appId) as string;
            // A missing value gives a null path, which File.Exists rejects, so it ends here with
            // 1619 like a wrong extension.
            if (!File.Exists(path) || !Path.GetExtension(path).Equals(StringTable.dje_zG3ZYTM5X_ejd(1905614302), StringComparison.OrdinalIgnoreCase))
            {
                NLogger.Error(StringTable.dje_zG3ZYTM5X_ejd(1905614275) + path);
                return 1619;
            }

            // Started as the current user so the application runs in the user's session and not
            // the service's. A failed start maps to -2, the same code as a missing key or an
            // exception.
            if (!murrayju.ProcessExtensions.ProcessExtensions.StartProcessAsCurrentUser(path, arguments))
            {
                NLogger.Error(StringTable.dje_zG3ZYTM5X_ejd(1905613825));
                return -2;
            }
            return 0;
        }
        catch (Exception ex)
        {
            NLogger.Error(StringTable.dje_zG3ZYTM5X_ejd(1905613917), ex);
            return -2;
        }
    }

    /// <summary>
    /// Nothing is owned here, so disposal has no work.
    /// </summary>
    public void Dispose()
    {
    }
}
