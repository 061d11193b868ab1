using CommonLib.Utils;
using Microsoft.Win32;
using UpdateLib.Services.Interfaces;
using Zaltaria.NLogger;

namespace UpdateLib.Services
{
    /// <summary>
    /// The launcher (TelteVex.exe, installed beside the running program): its shortcut on the
    /// desktop, and its start with Windows through the current user's Run key.
    /// </summary>
    internal sealed class TelteVexPreferencesService : ITelteVexPreferencesService
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private const string Name = "TelteVex";

        private static string ExecutablePath => Path.Combine(AppContext.BaseDirectory, Name + ".exe");

        public void CreateDesktopShortcut()
        {
            string shortcut = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), Name + ".lnk");
            // The shell's own object writes the .lnk; it exists on Windows only.
            if (File.Exists(shortcut) || !File.Exists(ExecutablePath) || Type.GetTypeFromProgID("WScript.Shell") is not Type shellType)
            {
                return;
            }
            try
            {
                dynamic shell = Activator.CreateInstance(shellType)!;
                dynamic link = shell.CreateShortcut(shortcut);
                link.TargetPath = ExecutablePath;
                link.WorkingDirectory = AppContext.BaseDirectory;
                link.Save();
            }
            catch (Exception ex)
            {
                NLogger.Error("The desktop shortcut was not created", ex);
            }
        }

        public bool IsTelteVexLaunchOnStartUp() =>
            !string.IsNullOrEmpty(RegistryKeyUtil.GetCurrentUserRegistryValue(RunKey, Name));

        public bool SetStartupLaunchTelteVex(bool enabled)
        {
            if (enabled)
            {
                return RegistryKeyUtil.WriteToCurrentUserRegistryKey(RunKey, Name, $"\"{ExecutablePath}\"", RegistryValueKind.String);
            }
            try
            {
                RegistryKeyUtil.DeleteCurrentUserRegistryValue(RunKey, Name);
                return true;
            }
            catch (Exception ex)
            {
                NLogger.Error("The start with Windows was not removed", ex);
                return false;
            }
        }
    }
}
