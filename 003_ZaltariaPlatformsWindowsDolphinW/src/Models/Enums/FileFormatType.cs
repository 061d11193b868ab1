/*
 * Names file formats and format choices, with implicit values from TextFormat at 0 to Mp3 at 21.
 */
namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

public enum FileFormatType
{
    TextFormat,
    AudioFormat,
    BrailleFormat,
    TextAndAudioFormat,
    NotDefined,
    Dd,
    Daisy,
    Audio,
    Pdb,
    Undefined,
    Unknown,
    AskEveryTime,
    BokNavi,
    Doc,
    Dod,
    Mod,
    Epub,
    /// <summary>
    /// Because C# names are case-sensitive, ePub is a separate member from Epub and takes 17.
    /// </summary>
    ePub,
    eBook,
    Pdf,
    Text,
    Mp3
}
