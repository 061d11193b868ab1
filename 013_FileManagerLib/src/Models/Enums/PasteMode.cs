namespace FileManagerLib.Models.Enums;

/// <summary>
/// What a paste does when the target folder already holds an entry of the same name.
/// </summary>
public enum PasteMode
{
    KeepBoth,
    Merge,
    Replace,
}
