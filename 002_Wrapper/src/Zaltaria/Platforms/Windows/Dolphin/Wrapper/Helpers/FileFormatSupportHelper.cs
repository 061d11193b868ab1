/*
 * Picks which of several download locations to use, and reports the formats they offer, by
 * matching each location's content type against static tables of format entries. Each table entry
 * carries a book format, a MIME type, a FileFormatType and a FileType. One private method
 * concatenates most tables into a single ordered list that every lookup searches. The selection
 * methods filter and rank locations against that list, then pass the candidates to a shared
 * tie-breaker that favours music types and, within one content type, the longest URL. The tables
 * are never modified, so the methods share no mutable state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Helpers;

public static class FileFormatSupportHelper
{
    /// <summary>
    /// Each entry pairs two looked-up strings with a format type and a file type. The first string
    /// is the same for every entry in this list, as it is within each of the other lists.
    /// </summary>
    private static readonly List<FileFormatInformation> Bookfiles =
    [
        new(LocalizedStrings.GetString(-1361286368), LocalizedStrings.GetString(-1361286351), FileFormatType.Dd, FileType.BookFile),
        new(LocalizedStrings.GetString(-1361286368), LocalizedStrings.GetString(-1361286378), FileFormatType.Dd, FileType.BookFile),
        new(LocalizedStrings.GetString(-1361286368), LocalizedStrings.GetString(-1361286294), FileFormatType.Dd, FileType.BookFile),
        new(LocalizedStrings.GetString(-1361286368), LocalizedStrings.GetString(-1361286325), FileFormatType.Daisy, FileType.BookFile),
        new(LocalizedStrings.GetString(-1361286368), LocalizedStrings.GetString(-1361286224), FileFormatType.Daisy, FileType.BookFile),
        new(LocalizedStrings.GetString(-1361286368), LocalizedStrings.GetString(-1361286247), FileFormatType.Dd, FileType.BookFile),
        new(LocalizedStrings.GetString(-1361286368), LocalizedStrings.GetString(-1361286201), FileFormatType.Dd, FileType.BookFile),
        new(LocalizedStrings.GetString(-1361286368), LocalizedStrings.GetString(-1361286615), FileFormatType.Audio, FileType.BookFile),
        new(LocalizedStrings.GetString(-1361286368), LocalizedStrings.GetString(-1361286638), FileFormatType.Audio, FileType.BookFile),
        new(LocalizedStrings.GetString(-1361286368), LocalizedStrings.GetString(-1361286585), FileFormatType.Daisy, FileType.BookFile),
        new(LocalizedStrings.GetString(-1361286368), LocalizedStrings.GetString(-1361286568), FileFormatType.Daisy, FileType.BookFile),
        new(LocalizedStrings.GetString(-1361286368), LocalizedStrings.GetString(-1361286467), FileFormatType.Dd, FileType.BookFile),
        new(LocalizedStrings.GetString(-1361286368), LocalizedStrings.GetString(-1361286425), FileFormatType.Dd, FileType.BookFile)
    ];

    /// <summary>
    /// The entries mix Daisy, Dd and Audio format types under one file type, so a lookup by MIME
    /// type alone can map to any of the three.
    /// </summary>
    private static readonly List<FileFormatInformation> CompressedFiles =
    [
        new(LocalizedStrings.GetString(-1361286464), LocalizedStrings.GetString(-1361286442), FileFormatType.Daisy, FileType.CompressedFile),
        new(LocalizedStrings.GetString(-1361286464), LocalizedStrings.GetString(-1361286871), FileFormatType.Dd, FileType.CompressedFile),
        new(LocalizedStrings.GetString(-1361286464), LocalizedStrings.GetString(-1361286901), FileFormatType.Dd, FileType.CompressedFile),
        new(LocalizedStrings.GetString(-1361286464), LocalizedStrings.GetString(-1361286806), FileFormatType.Daisy, FileType.CompressedFile),
        new(LocalizedStrings.GetString(-1361286464), LocalizedStrings.GetString(-1361286827), FileFormatType.Daisy, FileType.CompressedFile),
        new(LocalizedStrings.GetString(-1361286464), LocalizedStrings.GetString(-1361286724), FileFormatType.Dd, FileType.CompressedFile),
        new(LocalizedStrings.GetString(-1361286464), LocalizedStrings.GetString(-1361286760), FileFormatType.Dd, FileType.CompressedFile),
        new(LocalizedStrings.GetString(-1361286464), LocalizedStrings.GetString(-1361286715), FileFormatType.Dd, FileType.CompressedFile),
        new(LocalizedStrings.GetString(-1361286464), LocalizedStrings.GetString(-1361287122), FileFormatType.Audio, FileType.CompressedFile),
        new(LocalizedStrings.GetString(-1361286464), LocalizedStrings.GetString(-1361287147), FileFormatType.Audio, FileType.CompressedFile),
        new(LocalizedStrings.GetString(-1361286464), LocalizedStrings.GetString(-1361287048), FileFormatType.Daisy, FileType.CompressedFile),
        new(LocalizedStrings.GetString(-1361286464), LocalizedStrings.GetString(-1361287007), FileFormatType.Daisy, FileType.CompressedFile)
    ];

    private static readonly List<FileFormatInformation> ToppageFiles =
    [
        new(LocalizedStrings.GetString(-1361285590), LocalizedStrings.GetString(-1361285571), FileFormatType.Daisy, FileType.ToppageFile),
        new(LocalizedStrings.GetString(-1361285590), LocalizedStrings.GetString(-1361285619), FileFormatType.Daisy, FileType.ToppageFile)
    ];

    /// <summary>
    /// These entries come first in the combined table, so a MIME type listed both here and in a
    /// later list resolves to its music entry. Any location matching one of them also wins the
    /// tie-breaker in GetLocationToDownloadFromList.
    /// </summary>
    private static readonly List<FileFormatInformation> MusicFiles =
    [
        new(LocalizedStrings.GetString(-1361287018), LocalizedStrings.GetString(-1361286939), FileFormatType.Daisy, FileType.MusicFile),
        new(LocalizedStrings.GetString(-1361287018), LocalizedStrings.GetString(-1361286936), FileFormatType.Daisy, FileType.MusicFile),
        new(LocalizedStrings.GetString(-1361287018), LocalizedStrings.GetString(-1361286964), FileFormatType.Daisy, FileType.MusicFile),
        new(LocalizedStrings.GetString(-1361287018), LocalizedStrings.GetString(-1361285336), FileFormatType.Dd, FileType.MusicFile),
        new(LocalizedStrings.GetString(-1361287018), LocalizedStrings.GetString(-1361285355), FileFormatType.Daisy, FileType.MusicFile),
        new(LocalizedStrings.GetString(-1361287018), LocalizedStrings.GetString(-1361285271), FileFormatType.Audio, FileType.MusicFile),
        new(LocalizedStrings.GetString(-1361287018), LocalizedStrings.GetString(-1361285301), FileFormatType.Daisy, FileType.MusicFile),
        new(LocalizedStrings.GetString(-1361287018), LocalizedStrings.GetString(-1361285202), FileFormatType.Daisy, FileType.MusicFile),
        new(LocalizedStrings.GetString(-1361287018), LocalizedStrings.GetString(-1361285235), FileFormatType.Daisy, FileType.MusicFile),
        new(LocalizedStrings.GetString(-1361287018), LocalizedStrings.GetString(-1361285140), FileFormatType.Daisy, FileType.MusicFile),
        new(LocalizedStrings.GetString(-1361287018), LocalizedStrings.GetString(-1361285172), FileFormatType.Dd, FileType.MusicFile)
    ];

    private static readonly List<FileFormatInformation> RssFeedFiles =
    [
        new(LocalizedStrings.GetString(-1361285607), LocalizedStrings.GetString(-1361285526), FileFormatType.Daisy, FileType.RssFeedFile),
        new(LocalizedStrings.GetString(-1361285607), LocalizedStrings.GetString(-1361285509), FileFormatType.Daisy, FileType.RssFeedFile),
        new(LocalizedStrings.GetString(-1361285607), LocalizedStrings.GetString(-1361285552), FileFormatType.Daisy, FileType.RssFeedFile),
        new(LocalizedStrings.GetString(-1361285607), LocalizedStrings.GetString(-1361285462), FileFormatType.Daisy, FileType.RssFeedFile)
    ];

    private static readonly List<FileFormatInformation> MagazineEnModDownloadFiles =
    [
        new(LocalizedStrings.GetString(-1361285503), LocalizedStrings.GetString(-1361285484), FileFormatType.Daisy, FileType.MagazineEnMod),
        new(LocalizedStrings.GetString(-1361285503), LocalizedStrings.GetString(-1361285414), FileFormatType.Daisy, FileType.MagazineEnMod),
        new(LocalizedStrings.GetString(-1361285503), LocalizedStrings.GetString(-1361285837), FileFormatType.Daisy, FileType.MagazineEnMod)
    ];

    /// <summary>
    /// Every entry here is Dd, so these MIME types only match a Dd search in
    /// GetLocationFromFormatType.
    /// </summary>
    private static readonly List<FileFormatInformation> MagazineEnModModuleFiles =
    [
        new(LocalizedStrings.GetString(-1361285872), LocalizedStrings.GetString(-1361285788), FileFormatType.Dd, FileType.MagazineEnModModule),
        new(LocalizedStrings.GetString(-1361285872), LocalizedStrings.GetString(-1361285774), FileFormatType.Dd, FileType.MagazineEnModModule),
        new(LocalizedStrings.GetString(-1361285872), LocalizedStrings.GetString(-1361285821), FileFormatType.Dd, FileType.MagazineEnModModule),
        new(LocalizedStrings.GetString(-1361285872), LocalizedStrings.GetString(-1361285723), FileFormatType.Dd, FileType.MagazineEnModModule),
        new(LocalizedStrings.GetString(-1361285872), LocalizedStrings.GetString(-1361285697), FileFormatType.Dd, FileType.MagazineEnModModule),
        new(LocalizedStrings.GetString(-1361285872), LocalizedStrings.GetString(-1361285733), FileFormatType.Dd, FileType.MagazineEnModModule),
        new(LocalizedStrings.GetString(-1361285872), LocalizedStrings.GetString(-1361285645), FileFormatType.Dd, FileType.MagazineEnModModule),
        new(LocalizedStrings.GetString(-1361285872), LocalizedStrings.GetString(-1361285679), FileFormatType.Dd, FileType.MagazineEnModModule)
    ];

    private static readonly List<FileFormatInformation> PlaylistFiles =
    [
        new(LocalizedStrings.GetString(-1361286101), LocalizedStrings.GetString(-1361286083), FileFormatType.Daisy, FileType.PlaylistFile)
    ];

    private static readonly List<FileFormatInformation> CourseFiles =
    [
        new(LocalizedStrings.GetString(-1361286133), LocalizedStrings.GetString(-1361286119), FileFormatType.Pdb, FileType.CourseFiles)
    ];

    /// <summary>
    /// Unlike AudiobookFiles, this list is part of the combined table, so its MIME type resolves to
    /// Daisy rather than Undefined.
    /// </summary>
    private static readonly List<FileFormatInformation> CoursePackageFiles =
    [
        new(LocalizedStrings.GetString(-1361286031), LocalizedStrings.GetString(-1361286079), FileFormatType.Daisy, FileType.AudiobookFile)
    ];

    /// <summary>
    /// This list is left out of GetBookfilesAndCompressedFilesInformation, so only
    /// GetFileFormatFromMimeType reads it. Its entries are all Undefined, which also keeps them out
    /// of the supported-format results.
    /// </summary>
    private static readonly List<FileFormatInformation> AudiobookFiles =
    [
        new(LocalizedStrings.GetString(-1361285979), LocalizedStrings.GetString(-1361285961), FileFormatType.Undefined, FileType.AudiobookFile),
        new(LocalizedStrings.GetString(-1361285979), LocalizedStrings.GetString(-1361285988), FileFormatType.Undefined, FileType.AudiobookFile),
        new(LocalizedStrings.GetString(-1361285979), LocalizedStrings.GetString(-1361285895), FileFormatType.Undefined, FileType.AudiobookFile)
    ];

    public static Location GetDefaultLocation(List<Location> locations)
    {
        // The default format is passed as its enum name, and GetLocationFromFormatType parses that
        // name back, so the default format is searched.
        return GetLocationFromFormatType(locations, DefaultFileFormatHelper.GetDefaultFileFormat().ToString());
    }

    public static Location GetPreferredLocation(
        List<Location> locations,
        FileFormatType[] preferredFileFormatTypes,
        string[] preferredBookFormats)
    {
        // Ranking uses the position of each value in these arrays, so earlier array items mean
        // higher preference.
        var bookFormat = preferredBookFormats;
        var formatType = preferredFileFormatTypes;
        // A null or empty book-format list falls back to a one-item list holding the default
        // format's name. The format-type array has no such fallback.
        if (bookFormat == null || bookFormat.Length == 0)
        {
            bookFormat = new[] { DefaultFileFormatHelper.GetDefaultFileFormat().ToString() };
        }

        // This keeps the entries whose book format and format type are both preferred. It sorts by
        // the book format's index first and breaks ties by the format type's index. For example,
        // with book formats [A, B] and types [Daisy, Dd], the order is A/Daisy, A/Dd, B/Daisy,
        // B/Dd. OrderBy is stable, so equal keys keep table order.
        var fileFormatInformationSet = GetBookfilesAndCompressedFilesInformation()
            .Where(s => bookFormat.Contains(s.BookFormat) && formatType.Contains(s.FormatType))
            .OrderBy(s => Array.IndexOf(bookFormat, s.BookFormat))
            .ThenBy(s => Array.IndexOf(formatType, s.FormatType)).ToList();

        // Each location is ranked by the first entry sharing its content type. LINQ's GroupBy
        // emits groups in the order their keys first appear, so the groups keep that ranking and
        // each group holds one content type.
        var preferredLocations = locations
            .Where(l => fileFormatInformationSet.Any(s => s.MimeType == l.ContentType))
            .OrderBy(l => fileFormatInformationSet.FindIndex(s => s.MimeType == l.ContentType))
            .GroupBy(l => l.ContentType);

        var preferredLocationsList = new List<Location>();

        // Each group is non-empty, so the tie-breaker returns one of its locations. That yields
        // one candidate per content type, in preference order.
        foreach (var preferredLocation in preferredLocations)
        {
            var location = GetLocationToDownloadFromList(preferredLocation);
            if (location != null)
            {
                preferredLocationsList.Add(location);
            }
        }

        // The best-ranked candidate is returned, or null when no location matched any preferred
        // entry.
        return preferredLocationsList.FirstOrDefault();
    }

    public static Location GetCurrentDownloadLocation(List<Location> locations)
    {
        // This mirrors GetDefaultLocation but uses the format chosen for downloads instead of the
        // default one.
        var downloadFileFormat = DownloadFileFormatHelper.GetDownloadFileFormat();
        return GetLocationFromFormatType(locations, downloadFileFormat.ToString());
    }

    public static Location GetLocationFromFormatType(List<Location> locations, string formatType)
    {
        // The default format is used whenever the given string is null, empty or does not parse.
        var formatTypeToSearch = DefaultFileFormatHelper.GetDefaultFileFormat();
        var bookFiles = GetBookfilesAndCompressedFilesInformation();

        if (!string.IsNullOrEmpty(formatType))
        {
            // Enum.TryParse is case-sensitive here, and it also accepts a numeric string, which
            // becomes the enum value with that number.
            if (Enum.TryParse(formatType, out FileFormatType parsedFormatType))
            {
                formatTypeToSearch = parsedFormatType;
            }
        }

        // When the search is Daisy or Dd, Audio entries are kept in this filtered list alongside
        // entries of the searched type.
        var filteredBookInformation = bookFiles
            .Where(b => b.FormatType == formatTypeToSearch ||
                        (formatTypeToSearch == FileFormatType.Daisy && b.FormatType == FileFormatType.Audio) ||
                        (formatTypeToSearch == FileFormatType.Dd && b.FormatType == FileFormatType.Audio))
            .ToList();

        var potentialPreferredLocations = new List<Location>();

        foreach (var location in locations)
        {
            // A location qualifies only when some entry has both its exact content type
            // (case-sensitive) and exactly the searched format type.
            var hasMatchingInfo = filteredBookInformation.Any(f =>
                f.MimeType == location.ContentType && f.FormatType == formatTypeToSearch);
            if (hasMatchingInfo)
            {
                potentialPreferredLocations.Add(location);
            }
        }

        // Qualifying locations may differ in content type, so the tie-breaker can choose across
        // types.
        if (potentialPreferredLocations.Count > 0)
        {
            return GetLocationToDownloadFromList(potentialPreferredLocations);
        }
        else
        {
            // If nothing qualifies, the first location is returned unranked, or null for an empty
            // list.
            return locations.FirstOrDefault();
        }
    }

    /// <summary>
    /// One entry is produced per location whose content type is known, in location order.
    /// Duplicates are kept, so two PDF-like locations of the same type give two identical entries.
    /// </summary>
    public static List<FileFormatInformation> GetSupportedFormatTypeInformation(List<Location> locations)
    {
        var allInformation = GetBookfilesAndCompressedFilesInformation();
        var formatTypeInformation = new List<FileFormatInformation>();

        foreach (var location in locations)
        {
            // MIME matching here ignores case, unlike the == comparisons in the selection methods.
            // The first table entry wins, so MusicFiles entries take precedence.
            var foundInformation =
                allInformation.FirstOrDefault(i => i.MimeType.Equals(location.ContentType,
                    StringComparison.OrdinalIgnoreCase));
            // Unknown content types and Undefined entries are skipped instead of being reported.
            if (foundInformation != null && foundInformation.FormatType != FileFormatType.Undefined)
            {
                formatTypeInformation.Add(foundInformation);
            }
        }

        return formatTypeInformation;
    }

    /// <summary>
    /// This follows the same matching rules as GetSupportedFormatTypeInformation but returns only
    /// the format types. The result can repeat a value once for each matching location.
    /// </summary>
    public static List<FileFormatType> GetSupportedFormatType(List<Location> locations)
    {
        var allInformation = GetBookfilesAndCompressedFilesInformation();
        var formatTypeInformation = new List<FileFormatType>();

        foreach (var location in locations)
        {
            var foundInformation =
                allInformation.FirstOrDefault(i => i.MimeType.Equals(location.ContentType,
                    StringComparison.OrdinalIgnoreCase));
            if (foundInformation != null && foundInformation.FormatType != FileFormatType.Undefined)
            {
                formatTypeInformation.Add(foundInformation.FormatType);
            }
        }

        return formatTypeInformation;
    }

    public static FileFormatType GetFileFormatFromMimeType(string mimeType)
    {
        // Audiobook types are checked first because they are absent from the combined table.
        // Without this check they would fall through to the same Undefined result via the
        // exception path.
        if (AudiobookFiles.Any(information => information.MimeType == mimeType))
        {
            return FileFormatType.Undefined;
        }

        var allInformation = GetBookfilesAndCompressedFilesInformation();
        try
        {
            // Matching is exact and case-sensitive. When nothing matches, First throws
            // InvalidOperationException, and the empty catch below turns that into Undefined.
            var foundInformation = allInformation.Where(information => information.MimeType == mimeType).First();
            if (foundInformation != null)
            {
                return foundInformation.FormatType;
            }
        }
        catch (Exception)
        {
        }

        return FileFormatType.Undefined;
    }

    /// <summary>
    /// This returns null for an empty sequence. Otherwise it walks the locations in order and keeps
    /// replacing the current pick according to the rules below.
    /// </summary>
    private static Location GetLocationToDownloadFromList(IEnumerable<Location> locations)
    {
        Location preferredLocation = null;
        foreach (var location in locations)
        {
            var isMusicFile = MusicFiles.Any(f =>
                f.MimeType == location.ContentType);

            // A location replaces the pick in three cases: nothing is picked yet; its content type
            // is a music type, in which case the last music location wins; or it has the same
            // content type as the pick and a strictly longer URL. For example, same-type URLs of
            // lengths 20 and 25 give the second. A later location of a different, non-music type
            // never replaces the pick.
            if (preferredLocation == null || isMusicFile ||
                (preferredLocation.ContentType == location.ContentType &&
                 location.Url.Length > preferredLocation.Url.Length))
            {
                preferredLocation = location;
            }
        }

        return preferredLocation;
    }

    /// <summary>
    /// A new list is built on every call, so callers cannot alter the static tables through it. The
    /// order of the AddRange calls decides which entry FirstOrDefault or First finds for a MIME
    /// type listed more than once.
    /// </summary>
    private static List<FileFormatInformation> GetBookfilesAndCompressedFilesInformation()
    {
        var bookFileInformationList = new List<FileFormatInformation>();

        bookFileInformationList.AddRange(MusicFiles);
        bookFileInformationList.AddRange(Bookfiles);
        bookFileInformationList.AddRange(CompressedFiles);
        bookFileInformationList.AddRange(ToppageFiles);
        bookFileInformationList.AddRange(RssFeedFiles);
        bookFileInformationList.AddRange(MagazineEnModDownloadFiles);
        bookFileInformationList.AddRange(MagazineEnModModuleFiles);
        bookFileInformationList.AddRange(PlaylistFiles);
        bookFileInformationList.AddRange(CourseFiles);
        bookFileInformationList.AddRange(CoursePackageFiles);

        return bookFileInformationList;
    }
}
