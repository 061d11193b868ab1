namespace CommonLib.Texts;

/// <summary>
/// The log texts of the MSI repair lookup, and the registry key it reads the installed programs from.
/// </summary>
internal static class UpdateTexts
{
    public const string Place = "MsiMessageExtensions";
    public const string Class = "MSI of the installed version not found: ";
    public const string UninstallSubKeyKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
    public const string UninstallKeyNotFound = "Uninstall key not found";
    public const string AppIdNotFoud = "No installed program registered for AppId ";
    public const string Path = "Installed program not found or not an .exe or .dll: ";
    public const string WithAppId = ", AppId ";
    public const string XLocatorVersion = "Unreadable file version ";
    public const string XLocatorVersionForPath = " of ";
}
