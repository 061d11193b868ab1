using System;
using System.Collections.Generic;
using App.Bookshelf;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

/// <summary>
/// Static navigation mode lists with their display labels; instances hold no state.
/// </summary>
internal sealed class NavigationModeCatalog : INavigationModeConverter, IDisposable
{
    public static readonly List<ReaderNavigationMode> PrimaryNavigationModes =
    [
        ReaderNavigationMode.Bookmark,
        ReaderNavigationMode.Page,
        ReaderNavigationMode.Heading,
        ReaderNavigationMode.Paragraph,
        ReaderNavigationMode.Sentence,
        ReaderNavigationMode.Word
    ];

    /// <summary>
    /// Every mode here also appears in PrimaryNavigationModes.
    /// </summary>
    public static readonly List<ReaderNavigationMode> SecondaryNavigationModes =
    [
        ReaderNavigationMode.Paragraph,
        ReaderNavigationMode.Sentence,
        ReaderNavigationMode.Word
    ];

    /// <summary>
    /// The six heading levels.
    /// </summary>
    public static readonly List<ReaderNavigationMode> HeadingLevelModes =
    [
        ReaderNavigationMode.Level1,
        ReaderNavigationMode.Level2,
        ReaderNavigationMode.Level3,
        ReaderNavigationMode.Level4,
        ReaderNavigationMode.Level5,
        ReaderNavigationMode.Level6
    ];

    /// <summary>
    /// Every mode in the three lists has a label, so indexing by them never throws. Character has a
    /// label but sits in no list.
    /// </summary>
    public static readonly Dictionary<ReaderNavigationMode, string> NavigationModeLabels = new Dictionary<ReaderNavigationMode, string>
    {
        { ReaderNavigationMode.Bookmark, UiStrings.NavigationBookmark },
        { ReaderNavigationMode.Page, UiStrings.NavigationPage },
        { ReaderNavigationMode.Heading, UiStrings.NavigationHeading },
        { ReaderNavigationMode.Level1, UiStrings.NavigationLevel1 },
        { ReaderNavigationMode.Level2, UiStrings.NavigationLevel2 },
        { ReaderNavigationMode.Level3, UiStrings.NavigationLevel3 },
        { ReaderNavigationMode.Level4, UiStrings.NavigationLevel4 },
        { ReaderNavigationMode.Level5, UiStrings.NavigationLevel5 },
        { ReaderNavigationMode.Level6, UiStrings.NavigationLevel6 },
        { ReaderNavigationMode.Character, UiStrings.NavigationCharacter },
        { ReaderNavigationMode.Paragraph, UiStrings.NavigationParagraph },
        { ReaderNavigationMode.Sentence, UiStrings.NavigationSentence },
        { ReaderNavigationMode.Word, UiStrings.NavigationWord }
    };

    public NavigationModeCatalog()
    {
    }

    /// <summary>
    /// Nothing is released here; it only suppresses finalization.
    /// </summary>
    public void Dispose()
    {
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Text and audio books move by all the primary modes; the others have no text to move by
    /// paragraph, sentence or word.
    /// </summary>
    public List<ReaderNavigationMode> GetNavigationModes(FileFormatType format)
    {
        return format == FileFormatType.TextAndAudioFormat ? PrimaryNavigationModes : PrimaryNavigationModes.Except(SecondaryNavigationModes).ToList();
    }

    public string GetNavigationModeName(ReaderNavigationMode mode) => NavigationModeLabels[mode];

    public ReaderNavigationMode GetNavigationModeByIndex(int index, FileFormatType format) => SelectNavigationMode(index, GetNavigationModes(format));

    /// <summary>
    /// A mode the format doesn't offer gives the first.
    /// </summary>
    public int GetNavigationModeIndex(ReaderNavigationMode mode, FileFormatType format) => Math.Max(GetNavigationModes(format).IndexOf(mode), 0);

    /// <summary>
    /// An index outside the list gives its first mode.
    /// </summary>
    public ReaderNavigationMode SelectNavigationMode(int index, List<ReaderNavigationMode> modes) => index >= 0 && index < modes.Count ? modes[index] : modes[0];

    /// <summary>
    /// The time jumps, from ten seconds to ten minutes, take the places of the six entries the
    /// time-jump menu lists.
    /// </summary>
    public ReaderNavigationMode GetTimeJumpMode(int index) => ReaderNavigationMode.TenSeconds + Math.Clamp(index, 0, HeadingLevelModes.Count - 1);

    public static int GetTimeJumpIndex(ReaderNavigationMode mode) => Math.Clamp(mode - ReaderNavigationMode.TenSeconds, 0, HeadingLevelModes.Count - 1);
}
