namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums
{
    public enum BookNavigationType
    {
        GoToBeginningOfBook = 0,
        GoToEndOfBook = 1,
        NextDocument = 2,
        PreviousDocument = 3,
        NextSentence = 4,
        PreviousSentence = 5,
        NextWord = 6,
        PreviousWord = 7,
        NextHeading = 8,
        PreviousHeading = 9,
        NextHeadingLevel1 = 10,
        PreviousHeadingLevel1 = 11,
        NextHeadingLevel2 = 12,
        PreviousHeadingLevel2 = 13,
        NextHeadingLevel3 = 14,
        PreviousHeadingLevel3 = 15,
        /// <summary>
        /// Invalid is 16, not 0, so an unset value reads as GoToBeginningOfBook.
        /// </summary>
        InvalidNavigation = 16,
    }
}
