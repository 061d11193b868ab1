/*
 * Names the units a reader can step by, such as timed jumps, text units, headings and visual
 * regions, with implicit values 0 to 31.
 */
namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

public enum ReaderNavigationMode
{
    TenSeconds, // 0
    FifteenSeconds, // 1
    OneMinute, // 2
    TwoMinutes, // 3
    FiveMinutes, // 4
    TenMinutes, // 5
    Word, // 6
    Sentence, // 7
    Paragraph, // 8
    TextSync, // 9
    AudioSync, // 10
    Page, // 11
    HeadingLevel1, // 12
    HeadingLevel2, // 13
    HeadingLevel3, // 14
    /// <summary>
    /// Default is 15, not 0, so a zero-initialized value reads as TenSeconds rather than Default.
    /// </summary>
    Default, // 15
    LockScreen, // 16    
    Bookmark, // 17  
    Document, // 18
    History, // 19
    EngineDefault, // 20
    Heading, // 21
    Level1, // 22
    Level2, // 23
    Level3, // 24
    Level4, // 25
    Level5, // 26
    Level6, // 27
    Character, // 28
    VisualLine, // 29
    VisualParagraph, // 30
    VisualRegion // 31
}
