namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums
{
    public enum BookImportStatus
    {
        /// <summary>
        /// NotStarted is 0, so an unset status means no import has begun.
        /// </summary>
        NotStarted = 0,
        Scanning = 1,
        CopyingFiles = 2,
        ImportingToDatabase = 3,
        Finished = 4,
        Failed = 5,
        Aborted = 6
    }
}
