/// <summary>
/// Whether a pinned entry's path is a file, a folder, or something the file system can't check (a Store app).
/// </summary>
public enum PinnedPathKind
{
    File,
    Directory,
    Other,
}
