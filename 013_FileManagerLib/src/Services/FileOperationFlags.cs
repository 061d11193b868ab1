namespace FileManagerLib.Services;

/// <summary>
/// FOF_ flags of the shell file operation (SHFileOperation).
/// </summary>
[Flags]
internal enum FileOperationFlags : ushort
{
    FOF_SILENT = 0x4,
    FOF_NOCONFIRMATION = 0x10,
    FOF_ALLOWUNDO = 0x40,
    FOF_NOERRORUI = 0x400,
}
