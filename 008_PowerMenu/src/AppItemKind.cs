/// <summary>
/// What a ShellItem stands for: a shortcut or program, a file, a Start-menu folder, or a Store app.
/// </summary>
public enum AppItemKind
{
    Application,
    File,
    Folder,
    StoreApp,
}
