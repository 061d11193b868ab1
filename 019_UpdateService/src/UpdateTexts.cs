namespace CommonLib.Texts;

/// <summary>
/// The log texts of the MSI repair lookup, and the registry key it reads the installed programs from.
/// </summary>
internal static class UpdateTexts
{
    public const string LogSource = "MsiMessageExtensions";
    public const string InstalledVersionMsiNotFound = "MSI of the installed version not found: ";
    public const string UninstallSubKeyKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
    public const string UninstallKeyNotFound = "Uninstall key not found";
    public const string AppIdNotFound = "No installed program registered for AppId ";
    public const string InstalledProgramNotFound = "Installed program not found or not an .exe or .dll: ";
    public const string WithAppId = ", AppId ";
    public const string UnreadableFileVersion = "Unreadable file version ";
    public const string UnreadableFileVersionOf = " of ";
}
