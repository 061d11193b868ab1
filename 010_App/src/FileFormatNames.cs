using System;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

/// <summary>
/// The names the format menus show, and the format a shown name stands for.
/// </summary>
internal static class FileFormatNames
{
    public static string Translate(FileFormatType format) => format.ToString();

    /// <summary>
    /// A name that is no format gives Unknown.
    /// </summary>
    public static FileFormatType Translate(string name) => Enum.TryParse(name, out FileFormatType format) ? format : FileFormatType.Unknown;

    public static string tc(FileFormatType format) => Translate(format);
}
