/*
 * Rewrites the registered display names of a fixed set of installed products into the language of
 * the user signed in to a given session. TranslateProductNamesAsync polls TryGetUserLanguage until
 * it gets a language. It then asks UpdateOldestLanguage whether the language recorded under HKLM
 * changed, and continues only if it did. For each known upgrade code it resolves the current
 * product code and rewrites DisplayName in two places: one installer location, found by
 * TranslateInstallerDisplayName, and the HKLM Uninstall key, handled by
 * TranslateUninstallDisplayName. Each translated name comes from the strings resources, with the
 * product name as the key.
 */
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Principal;

using CommonLib.Resources;
using CommonLib.Utils;

using Zaltaria.NLogger;

using Microsoft.Win32;

/// <summary>
/// Translates the registered display names of the installed products into the user's language
/// </summary>
public sealed class LanguageRegistryFixer : ILanguageRegistryFixer
{
    /// <summary>
    /// Each value is both the key looked up in strings.ResourceManager for the translated name and
    /// the label used in log messages.
    /// </summary>
    private readonly Dictionary<string, string> productNames; // key = upgradeCode, value = updateName

    /// <summary>
    /// LanguageRegistryFixer constructor
    /// </summary>
    public LanguageRegistryFixer()
    {
        // These are upgrade codes, not product codes; each is turned into a product code at
        // translation time through WindowsApi.GetProductCodeFromUpgradeCode, and entries that
        // resolve to nothing are skipped.
        productNames = new() // <upgradeCode, updateName>
        {

            { "{C9CC4CE8-DE3F-4416-8D26-72CEF70FF2E7}", "Solvovo Software" },
            { "{DC8690A8-6F1C-4A69-AC97-5FDE489856B8}", "DAISY Pipeline braille" },
            { "{0597BE08-09BF-4CAD-A7E8-2DD96C582CFB}", "Dolphin LongText for ePub3" },
            { "{ECEA0BB2-8235-4B06-A99B-B802701FFE9B}", "OCR-server" },
            { "{CF975C9B-1A18-4D82-AEFB-DF7AE6BF62F6}", "OCR-server-grpc" },
            { "{C16A55EF-F5E2-45D8-A763-08A2BB307156}", "JDAC windows service" },
            { "{846B01FC-562D-48F5-9378-02D6777A31ED}", "Daisy Computer Control for MSWindows" },
            { "{DF72B1EA-D176-4AF3-9E6B-A613F4F89EF6}", "Update Service" }
        };
    }

    /// <summary>
    /// Returns true when the language must be treated as changed: the key is missing, the stored
    /// value differs, or any exception occurs. It returns false only when the stored value already
    /// equals the language ignoring case, e.g. stored "de-DE" and language "DE-de", and the caller
    /// then skips all translation.
    /// </summary>
    private static bool UpdateOldestLanguage(string language)
    {
        bool changed = false;
        try
        {
            using RegistryKey? key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\DAISY\DJETUtilOldest", true);
            if (key == null)
            {
                NLogger.Warn("DJETUtilOldest Registry key not found", "DJEUpdateService", 103);
                Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DAISY\DJETUtilOldest");
                changed = true;
            }
            // A missing value yields null, which never equals a non-empty language, so it counts
            // as a change.
            string? current = key?.GetValue("DJETUtilOldestVersion")?.ToString();
            if (!string.Equals(current, language, StringComparison.OrdinalIgnoreCase))
            {
                key?.SetValue("DJETUtilOldestVersion", language, RegistryValueKind.String);
                NLogger.Info($"DJETUtilOldestVersion Registry key updated: {current}=>{language}\".", "DJEUpdateService", 113);
                changed = true;
            }
        }
        catch (Exception ex)
        {
            NLogger.Error("Error updating DJETUtilOldest Registry key.", ex, "DJEUpdateService", 119);
            // A failure is reported as a change, so translation still goes ahead.
            changed = true;
        }
        return changed;
    }

    private void TranslateInstallerDisplayName(string productName, string productCode, string language)
    {
        // The packed form, not the product code itself, names the product's subkey under both
        // locations below.
        string packedGuid = WindowsApi.GetPackedGuid(productCode);
        // Specify correct hives
        var locations = new[]
        {
            (Hive: Registry.LocalMachine, @"SOFTWARE\Classes\Installer\Products"),
            (Hive: Registry.CurrentUser, @"Software\Microsoft\Windows\CurrentVersion\Uninstall")
        };
        // Locations are tried in order; only the first that has a subkey for the product is
        // written, and the method then returns.
        foreach (var (Hive, Path) in locations)
        {
            string subKeyPath = System.IO.Path.Combine(Path, packedGuid);
            using RegistryKey? key = Hive.OpenSubKey(subKeyPath, false);
            if (key != null)
            {
                // The result is discarded: a key lacking DisplayName is only logged inside
                // WriteTranslatedDisplayName, and the next location is not tried.
                _ = WriteTranslatedDisplayName(productName, productCode, language, Hive, Path, packedGuid);
                return;
            }
        }
        NLogger.Warn("Uninstall key not found for:" + productName, "DJEUpdateService", 149);
    }

    /// <summary>
    /// Reopens the key for writing. Returns false when DisplayName is absent or empty and true
    /// otherwise, whether or not a translation was found and written.
    /// </summary>
    private bool WriteTranslatedDisplayName(string productName, string productCode, string language, RegistryKey hive, string basePath, string packedGuid)
    {
        string subKeyPath = System.IO.Path.Combine(basePath, packedGuid);
        using RegistryKey? key = hive.OpenSubKey(subKeyPath, true);
        if (key?.GetValue("DisplayName")?.ToString() is not string displayName || string.IsNullOrEmpty(displayName))
        {
            NLogger.Warn("Uninstall key not found for:" + productName, "DJEUpdateService", 161);
            NLogger.Debug($"Cannot find DisplayName value under the key: {hive.Name}\\{subKeyPath}", "DJEUpdateService", 162);
            return false;
        }
        // productName is the resource key. A culture name that is not recognized throws here and
        // is caught per product in TranslateProductNamesAsync. A missing or empty translation keeps
        // the existing name.
        if (strings.ResourceManager.GetString(productName, CultureInfo.GetCultureInfo(language)) is string translated && !string.IsNullOrEmpty(translated))
        {
            NLogger.Info($"Translate \"{productName}\" to \"{translated}\".", "DJEUpdateService", 170);
            NLogger.Debug($"Writing DisplayName value under the key: {hive.Name}\\{subKeyPath}", "DJEUpdateService", 171);
            key?.SetValue("DisplayName", translated, RegistryValueKind.String);
        }
        return true;
    }

    /// <summary>
    /// Same write as WriteTranslatedDisplayName, but under the HKLM Uninstall key named by the
    /// product code directly rather than its packed form.
    /// </summary>
    private bool TranslateUninstallDisplayName(string productName, string productCode, string language)
    {
        string subKeyPath = System.IO.Path.Combine(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", productCode);
        using RegistryKey? key = Registry.LocalMachine.OpenSubKey(subKeyPath, true);
        if (key?.GetValue("DisplayName")?.ToString() is not string displayName || string.IsNullOrEmpty(displayName))
        {
            NLogger.Warn("Uninstall key not found for: " + productName, "DJEUpdateService", 188);
            NLogger.Debug($"Cannot find DisplayName value under the key: {subKeyPath}", "DJEUpdateService", 189);
            return false;
        }
        if (strings.ResourceManager.GetString(productName, CultureInfo.GetCultureInfo(language)) is string translated && !string.IsNullOrEmpty(translated))
        {

            NLogger.Info($"Translate \"{productName}\" to \"{translated}\".", "DJEUpdateService", 197);
            NLogger.Debug($"Writing DisplayName value under the key: {subKeyPath}", "DJEUpdateService", 198);
            key?.SetValue("DisplayName", translated, RegistryValueKind.String);
        }
        return true;
    }

    /// <summary>
    /// Finds the UI language of the user in sessionId by following the session token to the user's
    /// SID, then to that user's hive under HKEY_USERS. Returns true only with a non-empty language.
    /// </summary>
    private static bool TryGetUserLanguage(out string? language, uint sessionId)
    {
        language = string.Empty;
        string? sid = string.Empty;
        IntPtr token = IntPtr.Zero;

        try
        {
            // This fails while no user is signed in to the session, hence the retries in
            // TranslateProductNamesAsync.
            if (!WindowsApi.WTSQueryUserToken(sessionId, ref token))
            {
                NLogger.Warn($"WTSQueryUserToken failed. Error: {Marshal.GetLastWin32Error()}", "DJEUpdateService", 222);
                return false;
            }
            using var identity = new WindowsIdentity(token);
            sid = identity.User?.Value;
        }
        finally
        {
            // Runs on every path, including when WTSQueryUserToken failed and token is still zero.
            _ = WindowsApi.CloseHandle(token);
        }
        if (string.IsNullOrEmpty(sid))
        {
            NLogger.Warn("User SID could not be determined.", "DJEUpdateService", 236);
            return false;
        }
        // Path.Combine inserts a backslash, giving a path of the form "<sid>\Control
        // Panel\Desktop\MuiCached\MachineLanguageConfiguration" relative to HKEY_USERS.
        string subKeyPath = System.IO.Path.Combine(sid, @"Control Panel\Desktop\MuiCached\MachineLanguageConfiguration");
        using RegistryKey? key = Registry.Users.OpenSubKey(subKeyPath);
        // Only a multi-string value matches string[]; its first entry is taken, e.g.
        // {"de-DE","en-US"} gives "de-DE". A missing value, another type or an empty array gives
        // null.
        language = key?.GetValue("MachinePreferredUILanguages") is string[] preferred
            ? preferred.FirstOrDefault()
            : null;
        if (!string.IsNullOrEmpty(language))
        {
            NLogger.Info("MachinePreferredUILanguages detected: " + language, "DJEUpdateService", 247);
        }
        else
        {
            // Fallback when the preferred list is absent or empty; the log line below records an
            // empty result too.
            language = key?.GetValue("MachineLastLanguages") is string[] last
                ? last.FirstOrDefault()
                : null;
            NLogger.Info("MachineLastLanguages detected: " + language, "DJEUpdateService", 252);
        }
        return !string.IsNullOrEmpty(language);
    }

    /// <summary>
    /// Waits for the user's language and translates the registered display names of the known products.
    /// </summary>
    /// <param name="sessionId">Session of the user whose language is used.</param>
    public async Task TranslateProductNamesAsync(uint sessionId = 1)
    {
        string? language = string.Empty;
        // Up to 20 tries with a 500 ms wait after each failure, about 10 seconds at most; the wait
        // also follows the last failed try.
        for (int attempt = 0; attempt < 20; attempt++)
        {
            if (TryGetUserLanguage(out language, sessionId))
            {
                break;
            }
            NLogger.Warn($"DJEUpdateService attempt: {attempt + 1}. Waiting 500ms", "DJEUpdateService", 56);
            await Task.Delay(500);
        }
        // language holds the outcome of the last try only, so it is empty or null when every try
        // failed.
        if (string.IsNullOrEmpty(language))
        {
            NLogger.Warn("Could not determine user language. Skipping translation.", "DJEUpdateService", 63);
            return;
        }
        // Translation runs only when the recorded language changed or could not be checked, so a
        // repeat run with the same language leaves display names untouched.
        if (!UpdateOldestLanguage(language))
        {
            NLogger.Info("No changes for 'DJETUtilsOldest' or change failed.", "DJEUpdateService", 69);
            return;
        }
        foreach (var kvp in productNames)
        {
            // The per-product try keeps one product's exception from stopping the remaining
            // products.
            try
            {
                string productCode = WindowsApi.GetProductCodeFromUpgradeCode(kvp.Key);
                if (string.IsNullOrEmpty(productCode))
                {
                    NLogger.Warn($"Product not foud for upgradeCode: {kvp.Key}", "DJEUpdateService", 81);
                    continue;
                }
                // The two targets are written independently; a missing key for one does not skip
                // the other.
                TranslateInstallerDisplayName(kvp.Value, productCode, language);
                _ = TranslateUninstallDisplayName(kvp.Value, productCode, language);
            }
            catch (Exception ex)
            {
                NLogger.Error($"Error writing DisplayName value for: {kvp.Value}", ex, "DJEUpdateService", 90);
            }
        }
    }
}
