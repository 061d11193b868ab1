/*
 * Static helpers that read, write and delete values under HKEY_CURRENT_USER, plus one reader for
 * HKEY_LOCAL_MACHINE with a selectable registry view. Each method that opens a key does so in a
 * using declaration, so the handle is closed when the method returns.
 */
using System;
using CommonLib.Extensions;
using Zaltaria.NLogger;
using Microsoft.Win32;

namespace CommonLib.Utils;

public class RegistryKeyUtil
{
    public RegistryKeyUtil()
    {
            
    }
        
    public static bool WriteToCurrentUserRegistryKey(string keyPath, string name, object value,
        RegistryValueKind kind)
    {
        // CreateSubKey opens the key writable, creating it if missing; it sits outside the try, so
        // an exception it throws reaches the caller.
        using var registryKey =
            Microsoft.Win32.Registry.CurrentUser.CreateSubKey(keyPath, true);
        if (registryKey == null)
        {
            NLogger.Error($"Open subkey failed with keyPath: {keyPath}");
            return false;
        }

        try
        {
            // SetValue throws when, for example, value does not fit kind; such exceptions are
            // logged and turned into false.
            registryKey.SetValue(name, value, kind);
            return true;
        }
        catch (Exception e)
        {
            NLogger.Error($"Failed to write value to registry key: {keyPath} with name {name}", e);
            return false;
        }
    }
        
    public static string GetCurrentUserRegistryValue(string keyPath, string name)
    {
        // OpenSubKey returns null for a missing key, and that null is handed as is to the
        // GetValueOrDefault extension.
        using var registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath);
        return registryKey.GetValueOrDefault(name);
    }

    /// <summary>
    /// Reads a value directly from the current user's registry
    /// </summary>
    /// <param name="subKey"></param>
    /// <param name="valueName"></param>
    /// <returns>
    /// The value named <b>valueName</b> under HKEY_CURRENT_USER\<b>subKey</b>.
    ///
    /// If no value is found for the <b>valueName</b>, the <b>defaultValue</b> is returned;
    /// if the key does not exist, null is returned
    /// </returns>
    public static object? ReadCurrentUserRegistryValue(string subKey, string valueName, object? defaultValue=null)
    {
        using var registryKey =
            Microsoft.Win32.Registry.CurrentUser.OpenSubKey(subKey);
        return registryKey?.GetValue(valueName, defaultValue);
    }
        
    public static void DeleteCurrentUserRegistryValue(string keyPath, string name)
    {
        using var registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath, true);
        if (registryKey == null)
        {
            return;
        }
        // Passing false makes deleting an absent value a no-op, matching the silent return for a
        // missing key.
        registryKey.DeleteValue(name, false);
    }
        
    public static string GetLocalMachineRegistryValue(string keyPath, string name,
        RegistryView view = RegistryView.Default)
    {
        // view selects the 32- or 64-bit view of HKLM; Default follows the bitness of the process.
        using var hive = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view);
        using var registryKey = hive.OpenSubKey(keyPath);
        return registryKey.GetValueOrDefault(name);
    }

    [Obsolete("Use RegistryKeyExtensions.GetValueOrDefault instead.")]
    public static string GetRegistryValue(RegistryKey registryKey, string name)
    {
        // A missing key or value yields an empty string, never null.
        var value = registryKey?.GetValue(name)?.ToString();
        return value ?? string.Empty;
    }

    public static bool IsRegistryKeyValid(string path)
    {
        using var registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(path);
        // Only tests whether the subkey exists under HKEY_CURRENT_USER; no values are read.
        return registryKey != null;
    }
}
