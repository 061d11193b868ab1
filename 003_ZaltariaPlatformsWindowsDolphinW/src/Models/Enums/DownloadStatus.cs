/*
 * Names download states, from queueing through importing to a final outcome.
 */
namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

public enum DownloadStatus
{
    Queued,
    PreparingDownload,
    Downloading,
    Importing,
    Complete,
    Aborted,
    Failed,
    /// <summary>
    /// Implicit values continue after Failed at 6, so these run 7 to 13, as the trailing comments
    /// show.
    /// </summary>
    DOWNLOAD_IN_PROGRESS, // 7
    DOWNLOAD_IS_PAUSED, // 8
    DOWNLOAD_IS_RESUMED, // 9
    UPDATE_PROGRESS, // 10
    SUCCESS, // 11
    ABORTED, // 12
    FAILED // 13
}
