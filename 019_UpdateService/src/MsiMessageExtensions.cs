/*
 * Builds msiexec install or repair process handles from an MSI message. Repair reads the uninstall
 * registry key under HKLM, takes the value named by AppId, reads that installed file's version,
 * and puts it in place of the message version inside MsiPath to locate the installed version's
 * MSI. Any missing input or failed lookup gives null or an empty string, mostly with a warning
 * logged.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using CommonLib.Extensions;
using CommonLib.Helpers;
using CommonLib.Models.PipeMessages.Msi;
using CommonLib.Services.Processes.Interfaces;
using CommonLib.Texts;
using Zaltaria.NLogger;
using Microsoft.Win32;

internal static class MsiMessageExtensions
{
    /// <summary>
    /// Gets the installation process.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="processService">The process service.</param>
    /// <returns>The process handle for installation</returns>
    public static IProcessHandle? CreateInstallProcess(this MsiMessage message, IProcessService processService)
    {
        // A blank MsiPath yields no process, so callers must handle null.
        return string.IsNullOrWhiteSpace(message.MsiPath)
            ? null
            : ProcessHelper.CreateMsiexecInstallationProcess(message.MsiPath, processService);
    }

    /// <summary>
    /// Gets the repair process.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <param name="processService">The process service.</param>
    /// <returns>The process handle for repairing</returns>
    public static IProcessHandle? CreateRepairProcess(this MsiMessage message, IProcessService processService)
    {
        if (string.IsNullOrWhiteSpace(message.MsiPath))
        {
            return null;
        }

        // An empty result from the lookup also falls into the File.Exists check below, so every
        // failure ends as a logged warning and null.
        var path = message.GetMsiPathForInstalledVersion();
        if (!File.Exists(path))
        {
            NLogger.Warn(UpdateTexts.InstalledVersionMsiNotFound + path,
                UpdateTexts.LogSource);
            return null;
        }

        return ProcessHelper.CreateMsiexecRepairProcess(path, processService);
    }

    /// <summary>
    /// Gets the repairing path.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <returns>The path from register or empty if anything went wrong</returns>
    public static string GetMsiPathForInstalledVersion(this MsiMessage message)
    {
        // All three fields are needed: AppId finds the registry value, Version is the text
        // replaced and MsiPath is the text it is replaced in.
        if (string.IsNullOrWhiteSpace(message.AppId) || string.IsNullOrWhiteSpace(message.MsiPath) ||
            string.IsNullOrWhiteSpace(message.Version))
        {
            return string.Empty;
        }

        using var subkey = Registry.LocalMachine.OpenSubKey(UpdateTexts.UninstallSubKeyKey);
        if (subkey is null)
        {
            NLogger.Warn(UpdateTexts.UninstallKeyNotFound, UpdateTexts.LogSource);
            return string.Empty;
        }

        // Value names are compared ignoring case and the first match wins.
        var appKey = subkey.GetValueNames().FirstOrDefault(name => name.Equals(message.AppId, StringComparison.OrdinalIgnoreCase));
        if (string.IsNullOrWhiteSpace(appKey))
        {
            NLogger.Warn(UpdateTexts.AppIdNotFound + message.AppId, UpdateTexts.LogSource);
            return string.Empty;
        }


        var installedFile = subkey.GetValueOrDefault(appKey);

        // The file must exist and pass the pattern check before its version metadata is read.
        if (!File.Exists(installedFile) || !RegexPatterns.ExeOrDllRegex().IsMatch(installedFile))
        {
            NLogger.Warn(UpdateTexts.InstalledProgramNotFound + installedFile + UpdateTexts.WithAppId + message.AppId,
                UpdateTexts.LogSource);
            return string.Empty;
        }

        var installedFileVersionInfo = FileVersionInfo.GetVersionInfo(installedFile);

        // Fails when the file carries no version or the version text has extra characters.
        if (!Version.TryParse(installedFileVersionInfo.FileVersion, out var version) || version is null)
        {
            NLogger.Warn(UpdateTexts.UnreadableFileVersion + installedFileVersionInfo.FileVersion +
                UpdateTexts.UnreadableFileVersionOf + installedFile, UpdateTexts.LogSource);
            return string.Empty;
        }

        return message.MsiPath.Replace(message.Version, version?.ToString());
    }
}
