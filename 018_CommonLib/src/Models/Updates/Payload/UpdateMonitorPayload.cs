/*
 * Groups download message and progress, monitor state and close/restart flags into one mutable
 * object; text properties start empty rather than null.
 */
using CommonLib.Models.Updates.Enums;

namespace CommonLib.Models.Updates.Payload
{
    public class UpdateMonitorPayload
    {
        public string DownloadMessage { get; set; } = string.Empty;
        public string DownloadProgressText { get; set; } = string.Empty;
        public double DownloadProgressValue { get; set; }
        public UpdateMonitorState State { get; set; }
        public bool CloseMonitoringApp { get; set; }
        public bool IsRestartRequired { get; set; }
    }
}
