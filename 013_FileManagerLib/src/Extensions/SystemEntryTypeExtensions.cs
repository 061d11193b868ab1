/*
 * Maps a SystemEntryType to a localized default label. File gets the file label, while Directory
 * and any other value, including undefined enum numbers, get the directory label.
 */
using FileManagerLib.Models.Enums;
using FileManagerLib.Resources.Strings;

namespace FileManagerLib.Extensions;

internal static class SystemEntryTypeExtensions
{
    public static string ToDisplayString(this SystemEntryType systemEntryType) => systemEntryType switch
    {
        SystemEntryType.File => Strings.DefaultFile,
        SystemEntryType.Directory => Strings.DefaultDirectory,
        _ => Strings.DefaultDirectory,
    };
}
