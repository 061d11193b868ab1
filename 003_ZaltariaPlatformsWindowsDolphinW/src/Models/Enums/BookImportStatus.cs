/*
 * Import states in two naming sets, 0–6 and 7–13, where Aborted (6) and ABORTED (12) are different
 * numbers and never compare equal.
 */
namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums
{
    public enum BookImportStatus
    {
        NotStarted = 0,
        Scanning = 1,
        CopyingFiles = 2,
        ImportingToDatabase = 3,
        Finished = 4,
        Failed = 5,
        Aborted = 6,
        IMPORT_IN_PROGRESS = 7,
        IMPORT_IS_PAUSED = 8,
        UPDATE_PROGRESS_STEP_DIRECTORY_ROUGH = 9,
        UPDATE_PROGRESS_STEP_DIRECTORY_FINE = 10,
        SUCCESS = 11,
        ABORTED = 12,
        FAILED = 13
    }
}
