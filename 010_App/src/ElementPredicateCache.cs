using System;
using System.Collections.Generic;
using System.IO;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;

/// <summary>
/// What a book's address says about it: its file name, the file's media type and its format.
/// </summary>
internal static class ElementPredicateCache
{
    private static readonly Dictionary<string, string> MimeTypes = new(StringComparer.OrdinalIgnoreCase)
    {
        [".epub"] = "application/epub+zip",
        [".pdf"] = "application/pdf",
        [".txt"] = "text/plain",
        [".htm"] = "text/html",
        [".html"] = "text/html",
        [".mp3"] = "audio/mpeg"
    };

    private static readonly Dictionary<string, FileFormatType> Formats = new(StringComparer.OrdinalIgnoreCase)
    {
        ["application/epub+zip"] = FileFormatType.Epub,
        ["application/pdf"] = FileFormatType.Pdf,
        ["text/plain"] = FileFormatType.Text,
        ["text/html"] = FileFormatType.Text,
        ["audio/mpeg"] = FileFormatType.Audio
    };

    /// <summary>
    /// The last part of the address's path, without its query.
    /// </summary>
    public static string GetFileName(string url)
    {
        return Path.GetFileName(Uri.TryCreate(url, UriKind.Absolute, out Uri uri) ? uri.LocalPath : url.Split('?')[0]);
    }

    /// <summary>
    /// By the file's extension; an unknown one gives application/octet-stream.
    /// </summary>
    public static string GetMimeType(string fileName)
    {
        return MimeTypes.TryGetValue(Path.GetExtension(fileName), out string mimeType) ? mimeType : "application/octet-stream";
    }

    /// <summary>
    /// The formats the reader opens by their media type; any other media type as the Dolphin
    /// tables give it.
    /// </summary>
    public static FileFormatType GetFileFormat(string mimeType)
    {
        return Formats.TryGetValue(mimeType, out FileFormatType format) ? format : FileFormatSupportHelper.GetFileFormatFromMimeType(mimeType);
    }
}
