namespace FileManagerLib.Models.Enums;

[Flags]
public enum DirectoryContentSearchOptions
{
    ShowFiles = 1,
    ShowDirectories = 2,
}
