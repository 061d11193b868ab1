namespace FileManagerLib.Models.Const;

/// <summary>
/// Automation ids that UI automation tools find the file manager's views by.
/// </summary>
public static class AutomationItemName
{
    public const string FileManagerSaving = "FileManagerSaving";
}
