/*
 * Names kinds of file, first by format and then by content category, with implicit values 0 to 19.
 */
namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

public enum FileType
{
    Epub,
    Daisy202,
    Daisy3,
    BRF,
    PDF,
    Text,
    Html,
    MsWord,
    MP3,
    Unknown,
    /// <summary>
    /// Content categories start here, with BookFile at 10, right after Unknown at 9.
    /// </summary>
    BookFile,
    CompressedFile,
    ToppageFile,
    MusicFile,
    RssFeedFile,
    MagazineEnMod,
    MagazineEnModModule,
    PlaylistFile,
    CourseFiles,
    AudiobookFile
}
