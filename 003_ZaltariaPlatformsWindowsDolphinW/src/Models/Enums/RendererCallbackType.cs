namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

/// <summary>
/// Values are implicit from 0, so DocumentLoadComplete is the default, and inserting a member
/// renumbers every later one, shifting any value stored or compared by number.
/// </summary>
public enum RendererCallbackType
{
    DocumentLoadComplete,   // The document has finished loading
    Bookmark,               // The callback is being sent as a result of bookmark synchronisation
    BookmarkMenu,           // The callback is being sent as a result of a bookmark menu request
    ExternalLink,           // The callback is being sent as a result of an external link event
    NavigationLink,         // The callback is being sent as a result of a navigation link event
    TtsSpeak,               // The callback is to speak the textText parameter.
    EbrailleLink,           // The callback is being sent as a result of an e-braille internal link event
    CopyTextBlock,          // The block of text from the cursor to index should be copied into the clipboard.
    CopyTextNumChars,       // The number of characters from the cursor index should be copied into the clipboard.
    ImgTapped,              // The 'touch' sent in the y-axis has landed within the Daisy3 text content area.
    OnDocumentLoaded,       // 10
    OnPositionChanged,      // 11
    OnUSTChanged,           // 12
    OnMouseLeftButtonDown,  // 13
    OnMouseLeftButtonUp,    // 14
    OnMouseRightButtonUp,   // 15
    OnMouseMove,            // 16
    OnMouseWheel,           // 17
    OnJavascriptCallback    // 18
}
