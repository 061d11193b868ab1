/*
 * Implicit values run 0–3, and Book is an alias of BOOK, so both are 0.
 */
namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums
{
    public enum ContentLibraryType
    {
        BOOK,
        MAGAZINE,
        Audio,
        Publication,
        Book = BOOK,
    }
}
