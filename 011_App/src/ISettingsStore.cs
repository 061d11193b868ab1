using System.Threading.Tasks;

public interface ISettingsStore
{
    bool IsReportDialogShown();
    void SetReportDialogShown(bool isShown);
    Task<bool> CheckForNewCrashesAsync();
    Task<bool> TrySendReportAsync(string subject, bool automatic);
    /// <summary>
    /// Builds the text of the report that TrySendReportAsync mails.
    /// </summary>
    Task<string> BuildReportAsync(bool automatic, string subject);
}
