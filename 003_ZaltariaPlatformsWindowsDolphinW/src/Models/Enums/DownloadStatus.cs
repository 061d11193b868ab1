namespace Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models.Enums;

/// <summary>
/// Queued is 0, so an unset DownloadStatus reads as Queued.
/// </summary>
public enum DownloadStatus
{
    Queued,
    PreparingDownload,
    Downloading,
    Importing,
    Complete,
    Aborted,
    Failed
}
