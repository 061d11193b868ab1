using System;
using System.Diagnostics;
using System.Linq;
using CommonLib.Utils;
using Microsoft.Win32;
using UpdateLib.Services.Assets.Utils;

/// <summary>
/// Represents an abstract generic plugin that offers generic functions like installted, enabled, etc.
/// </summary>
internal abstract class AddInRegistrationBase : IConfigReader
{
    protected AddInRegistrationBase()
    {
    }

    public abstract string GetOfficeApplication();

    public abstract string GetDisplayName();

    /// <summary>
    /// Which add-in type AssetName in UpdatePackage manifest.xml
    /// </summary>
    public abstract string AssetName();

    public abstract string GetProcessName();

    /// <summary>
    /// The registry path combines the channel with the invariant name mapped from AssetName, so
    /// both must resolve before any registry member runs.
    /// </summary>
    public string GetPath() =>
        UpdateLib.Constants.UpdateConstants.GetAddInRegistryKey(GetOfficeApplication(), AssetMapper.GetAssetInvariantName(AssetName()));

    public bool IsInstalled() =>
        RegistryKeyUtil.IsRegistryKeyValid(GetPath());

    public bool IsEnabled()
    {
        // A missing or non-numeric "Enabled" value counts as false.
        if (!int.TryParse(RegistryKeyUtil.GetCurrentUserRegistryValue(GetPath(), "Enabled"), out int value))
        {
            return false;
        }

        return value == 3;
    }

    public bool SetEnabled(bool enabled)
    {
        // 3 means enabled and 2 disabled; IsEnabled reports true only for 3.
        int value = enabled ? 3 : 2;

        return RegistryKeyUtil.WriteToCurrentUserRegistryKey(GetPath(), "Enabled", value, RegistryValueKind.DWord);
    }

    /// <summary>
    /// Only instances with a main window count.
    /// </summary>
    public bool IsApplicationRunning() =>
        Process.GetProcessesByName(GetProcessName()).Any(process => process.MainWindowHandle != IntPtr.Zero);

    public void KillApplication()
    {
        Process[] processes = Process.GetProcessesByName(GetProcessName());
        foreach (Process proc in processes)
        {
            // Kills every process with this name, windowed or not.
            proc.Kill();
        }
    }
}
