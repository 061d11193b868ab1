/*
 * Watches an event source for crash entries, saves each new entry as a local log file, and then
 * either mails an error report at once or asks the user through a dialog. When the source raises
 * Changed, OnEventLogChanged runs CheckForNewCrashesAsync, which compares entry timestamps with
 * the stored last-report time. TrySendReportAsync calls ArchiveLogsAsync, which moves the saved
 * log files and matching application-data files into a staging folder and zips it. It then builds
 * a text body from system, device and build details and sends it with the zip attached. The stored
 * last-report time moves forward only after a successful send, and isReportDialogShown keeps a
 * second dialog from opening.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using App.Menus;
using ControlCenter.Services.Prompts;
using CommonLib.Helpers;
using CommonLib.Models;
using CommonLib.Services.Interfaces;
using Zaltaria.NLogger;
using Microsoft.Graph.Models;
using STM32Communications.Extensions;
using STM32Communications.Models.Versions;
using STM32Communications.STM32.Interfaces;
using UpdateLib.Models.Builds;
using UpdateLib.Services.Interfaces;
using Windows.UI.Notifications;

internal sealed class UpdateViewModel : ISettingsStore
{
    #region Fields

    private readonly IEventSource eventSource;

    private readonly IUpdateService updateService;

    private readonly IMailSender mailSender;

    private readonly IDialogService dialogService;

    private readonly ILocalDataService localDataService;

    private readonly IUpdateSettings updateSettings;

    private readonly ISTM32Manager stm32Manager;

    /// <summary>
    /// Set to true by ShowReportDialog and cleared only through SetReportDialogShown.
    /// CheckForNewCrashesAsync reads it before it opens the dialog.
    /// </summary>
    private bool isReportDialogShown;

    #endregion Fields

    #region Constructors

    public UpdateViewModel(ISTM32Manager stm32Manager, IUpdateSettings updateSettings, IEventSource eventSource, IUpdateService updateService, IMailSender mailSender, IDialogService dialogService, ILocalDataService localDataService)
    {
        this.stm32Manager = stm32Manager;
        this.localDataService = localDataService;
        this.updateService = updateService;
        this.mailSender = mailSender;
        this.dialogService = dialogService;
        this.eventSource = eventSource;
        this.updateSettings = updateSettings;

        // The event source keeps a reference to this instance through this handler for as long as
        // the subscription exists.
        this.eventSource.Changed += this.OnEventLogChanged;
    }

    #endregion Constructors

    #region Public Methods

    public bool IsReportDialogShown() => this.isReportDialogShown;

    public void SetReportDialogShown(bool isShown) => this.isReportDialogShown = isShown;

    /// <summary>
    /// Returns whether new entries were found. When automatic reporting is on, it returns whether
    /// the mail was sent instead. For example, with three crash entries of which two are newer than
    /// the last report, two files are written and newEntries is 2.
    /// </summary>
    public async Task<bool> CheckForNewCrashesAsync()
    {
        int newEntries = 0;
        // The last-report time is read again for each entry rather than once before the loop.
        foreach (LogEntryMatch entry in this.eventSource.GetCrashEntries())
        {
            // Only entries strictly newer than the last crash report time count. An entry stamped
            // exactly at that time is skipped. Each counted entry is saved as a file that
            // ArchiveLogsAsync later picks up.
            if (entry.Timestamp > this.updateSettings.GetLastCrashReport())
            {
                // A null description is written as an empty file, so the entry still produces a
                // file for the archive step.
                await this.localDataService.CreateFileAsync(entry.Description ?? string.Empty, BuildFileName(entry), LocalFolderType.Local);
                newEntries++;
            }
        }

        bool hasNewEntries = newEntries > 0;
        if (hasNewEntries)
        {
            NLogger.Info($"{StringLookup.Get(-611983906)}{newEntries}{StringLookup.Get(-611983933)}");

            if (this.updateSettings.GetAutoCrashReportEnabled())
            {
                // On this path no dialog is shown, and a failed send makes the method return false
                // even though new entries exist.
                return await this.TrySendReportAsync(null, true);
            }

            // ShowReportDialog sets isReportDialogShown, so further Changed events do not open a
            // second dialog until SetReportDialogShown(false) is called.
            if (!this.isReportDialogShown)
            {
                // Invoke runs ShowReportDialog on the dispatcher's thread and waits for it to
                // return, because the window and dialog calls need the UI thread.
                DispatcherHelper.Dispatcher.Invoke(new Action(this.ShowReportDialog));
            }
        }

        return hasNewEntries;
    }

    /// <summary>
    /// Closes the dialog, archives the log files, sends the error report email
    /// and deletes the archive.
    /// </summary>
    /// <param name="subject">Optional note added to the error report.</param>
    /// <param name="automatic">Indicates whether the report is sent without user interaction.</param>
    /// <returns><c>true</c> if the email was sent; otherwise, <c>false</c>.</returns>
    public async Task<bool> TrySendReportAsync(string? subject = null, bool automatic = false)
    {
        if (!automatic)
        {
            // Closes the dialog opened by ShowReportDialog before the archive and send steps. An
            // automatic send skips this because it opened no dialog.
            await this.dialogService.CloseDialog(ResourceStrings.GetText034(), false);
        }

        // The zip name here is the same lookup used by ArchiveLogsAsync for its output and by the
        // delete below, so all three refer to one file.
        string archivePath = Path.Combine(this.localDataService.GetFolderPath(LocalFolderType.Local), StringLookup.Get(-611984022));

        // ArchiveLogsAsync catches its own errors. If no zip was made, ReadAllBytes below throws
        // inside the try, the error is logged and sent stays false.
        await this.ArchiveLogsAsync();
        NLogger.Debug(StringLookup.Get(-611984131));

        bool sent = false;
        try
        {
            ItemBody body = new()
            {
                ContentType = BodyType.Text,
                Content = await this.BuildReportAsync(automatic, subject)
            };

            sent = await this.mailSender.SendMailAsync(
                StringLookup.Get(-611984158),
                body,
                new List<Recipient>(1) { new() { EmailAddress = new EmailAddress { Address = GetRecipientAddress() } } },
                new List<Attachment>(1) {
                    new FileAttachment
                    {
                        // The attachment's name matches the archive file, and its bytes are read
                        // whole into memory before sending.
                        OdataType = StringLookup.Get(-611984186),
                        Name = StringLookup.Get(-611984022),
                        ContentType = StringLookup.Get(-611984228),
                        ContentBytes = System.IO.File.ReadAllBytes(archivePath)
                    }
                });

            // This runs only when SendMailAsync reported that the mail was sent. Later checks
            // then ignore entries up to now.
            if (sent)
            {
                this.updateSettings.SetLastCrashReport(DateTime.Now);
            }
        }
        catch (Exception ex)
        {
            NLogger.Error(StringLookup.Get(-611984254), ex);
        }

        // The zip is deleted whether or not the send succeeded, so the next report builds a fresh
        // archive.
        await this.localDataService.DeleteItemAsync(StringLookup.Get(-611984022), LocalFolderType.Local);

        if (!automatic)
        {
            // Only the interactive path reports the result to the user as a toast.
            string message = sent ? ResourceStrings.GetText035() : ResourceStrings.GetText036();
            this.dialogService.ShowToastMessage(message, StringLookup.Get(-611989757), ToastNotificationPriority.Default);
        }

        return sent;
    }

    /// <summary>
    /// Assembles the body in a fixed order: system, battery and memory details, a separator, serial
    /// number and model, account email, a separator, the current build list, a separator, and last
    /// the automatic note or the user's text. When not automatic and subject is null,
    /// AppendLine(null) adds only a line break.
    /// </summary>
    public async Task<string> BuildReportAsync(bool automatic, string? subject = null)
    {
        StringBuilder report = new();

        ItemInfo osInfo = this.eventSource.GetOperatingSystemInfo();
        DeviceDescriptor batteryInfo = this.eventSource.GetBatteryInfo();
        Measurement memoryInfo = this.eventSource.GetMemoryInfo();

        report.AppendLine($"{StringLookup.Get(-611983564)}{StringLookup.Get(-611983582)}{osInfo}");
        report.AppendLine($"{StringLookup.Get(-611983590)}{StringLookup.Get(-611983582)}{batteryInfo}");
        report.AppendLine($"{StringLookup.Get(-611983605)}{StringLookup.Get(-611983582)}{memoryInfo.Describe(true)}");
        report.AppendLine(StringLookup.Get(-611983624));

        StringPair versionInfo = await this.GetVersionInfoAsync();
        report.AppendLine($"{StringLookup.Get(-611983638)}{StringLookup.Get(-611983650)}{versionInfo.First}");
        report.AppendLine($"{StringLookup.Get(-611983671)}{StringLookup.Get(-611983650)}{versionInfo.Second}");
        // A missing account email falls back to the same placeholder text used for a blank serial
        // number or model.
        report.AppendLine($"{StringLookup.Get(-611983675)}{StringLookup.Get(-611983650)}{UpdateLib.Properties.Settings.Default.MicrosoftAccountEmail ?? StringLookup.Get(-611983704)}");
        report.AppendLine(StringLookup.Get(-611983706));
        report.AppendLine(await this.GetReportHeaderAsync());
        report.AppendLine(StringLookup.Get(-611983734));
        report.AppendLine(automatic ? StringLookup.Get(-611983745) : subject);

        string text = report.ToString();
        NLogger.Debug(StringLookup.Get(-611983774) + text);

        return text;
    }

    /// <summary>
    /// Creates a staging folder, moves every saved log file into it along with matching files found
    /// under local application data, and replaces any old zip with a new one. The staging folder is
    /// then removed in every case.
    /// </summary>
    public async Task ArchiveLogsAsync()
    {
        NLogger.Debug(StringLookup.Get(-611983954));

        string localFolder = this.localDataService.GetFolderPath(LocalFolderType.Local);
        string archiveFolder = Path.Combine(localFolder, StringLookup.Get(-611983999));

        try
        {
            List<string> logNames = new();
            // Starts empty, so CopyRelatedFiles finds nothing when the application-data folder is
            // missing.
            IEnumerable<FileInfo> appDataFiles = Array.Empty<FileInfo>();

            await this.localDataService.CreateFolderAsync(StringLookup.Get(-611983999), LocalFolderType.Local);

            DirectoryInfo appDataFolder = new(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            if (appDataFolder.Exists)
            {
                // Searches the whole application-data tree, skipping folders that cannot be read
                // instead of throwing.
                appDataFiles = appDataFolder.GetFiles(StringLookup.Get(-611990069), new EnumerationOptions
                {
                    IgnoreInaccessible = true,
                    RecurseSubdirectories = true
                });
            }

            foreach (string file in System.IO.Directory.GetFiles(localFolder))
            {
                string fileName = Path.GetFileName(file);
                if (Path.GetExtension(file).Equals(StringLookup.Get(-611983531)))
                {
                    // The part before the first dot is the grouping key. Files that share it get
                    // their related files copied only once, but each matching file is still moved.
                    string logName = fileName.Split('.')[0];
                    if (!logNames.Contains(logName))
                    {
                        logNames.Add(logName);
                        CopyRelatedFiles(logName, archiveFolder, appDataFiles);
                    }

                    // The catch covers the whole block, so a failed move skips the rest of the
                    // loop and the zip step.
                    System.IO.File.Move(file, Path.Combine(archiveFolder, fileName));
                }
            }

            // Removes an earlier zip first, because ZipFile.CreateFromDirectory throws when the
            // destination file already exists.
            await this.localDataService.DeleteItemAsync(StringLookup.Get(-611984022), LocalFolderType.Local);

            // The zip is written in the local folder outside the staging folder, so the delete in
            // finally leaves it in place.
            ZipFile.CreateFromDirectory(archiveFolder, Path.Combine(localFolder, StringLookup.Get(-611984022)));
        }
        catch (Exception ex)
        {
            NLogger.Error(StringLookup.Get(-611984053), ex);
        }
        finally
        {
            // The moved log files are inside the staging folder, so they are removed here even
            // when zipping failed.
            System.IO.Directory.Delete(archiveFolder, true);
            NLogger.Debug(StringLookup.Get(-611984100));
        }
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Prefixes each copy with a running index and a separator, so files that share a name but come
    /// from different subfolders do not overwrite each other. For example, two files named x.log
    /// become copies starting with 0 and 1.
    /// </summary>
    private static void CopyRelatedFiles(string logName, string targetFolder, IEnumerable<FileInfo> files)
    {
        if (new DirectoryInfo(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)).Exists)
        {
            List<FileInfo> relatedFiles = FilterFiles(files, logName);
            // All returns true for an empty list, and FilterFiles adds no nulls, so in practice
            // this warns and returns when nothing matched.
            if (relatedFiles.All(file => file == null))
            {
                NLogger.Warn(StringLookup.Get(-611984296) + logName);
                return;
            }

            int index = 0;
            foreach (FileInfo file in relatedFiles)
            {
                if (file != null && file.Exists)
                {
                    string copyPath = Path.Combine(targetFolder, $"{index++}{StringLookup.Get(-611984314)}{file.Name}");
                    file.CopyTo(copyPath, true);
                    // Clears read-only and other flags on the copy. Otherwise the recursive
                    // Directory.Delete of the staging folder would fail on a read-only copy.
                    System.IO.File.SetAttributes(copyPath, FileAttributes.Normal);
                }
            }
        }
        else
        {
            NLogger.Warn(StringLookup.Get(-611984322));
        }
    }

    /// <summary>
    /// Collects every file whose name contains logName plus the log extension, ignoring case. It
    /// then adds the single most recently written file whose name matches the pattern built from
    /// logName. A file that meets both tests appears twice.
    /// </summary>
    private static List<FileInfo> FilterFiles(IEnumerable<FileInfo> files, string logName)
    {
        List<FileInfo> result = new();
        result.AddRange(files.Where(file => file.Name.Contains(logName + StringLookup.Get(-611983531), StringComparison.OrdinalIgnoreCase)));

        // Regex.Escape makes any special characters in logName match literally. MaxBy returns null
        // when no file matches, which the check below handles.
        FileInfo? latest = files
            .Where(file => Regex.IsMatch(file.Name, Regex.Escape(logName) + StringLookup.Get(-611983538), RegexOptions.IgnoreCase))
            .MaxBy(file => file.LastWriteTime);
        if (latest != null)
        {
            result.Add(latest);
        }

        return result;
    }

    /// <summary>
    /// Colons in the formatted timestamp are replaced with dots because Windows file names cannot
    /// contain colons.
    /// </summary>
    private static string BuildFileName(LogEntryMatch entry)
    {
        string timestamp = entry.Timestamp.ToString(StringLookup.Get(-611984376)).Replace(':', '.');
        return entry.MatchText + StringLookup.Get(-611984314) + timestamp + StringLookup.Get(-611983531);
    }

    private static string GetRecipientAddress()
    {
        return UpdateLib.Helpers.SecretsHelpers.SecretsManager.RecipientEmail;
    }

    /// <summary>
    /// Writes one line per current build, made of its id, a separator and its version.
    /// </summary>
    private async Task<string> GetReportHeaderAsync()
    {
        StringBuilder builds = new();
        foreach (IVersionableAsset asset in await this.updateService.GetCurrentBuildsAsync())
        {
            builds.AppendLine($"{asset.Id}{StringLookup.Get(-611983650)}{asset.Version}");
        }

        return builds.ToString();
    }

    private async Task<StringPair> GetVersionInfoAsync()
    {
        // Both values come from the connected device through the manager.
        VersionInfoModel versionInfo = await this.stm32Manager.GetSTMVersionInfoAsync();
        string modelName = versionInfo.ToModelName();

        string serialNumber = await this.stm32Manager.GetStmSerialNumberInfoAsync();
        // Blank values are replaced by the placeholder text. The pair holds the serial number
        // first and the model second, in the order BuildReportAsync prints them.
        serialNumber = string.IsNullOrWhiteSpace(serialNumber) ? StringLookup.Get(-611983704) : serialNumber;
        modelName = string.IsNullOrWhiteSpace(modelName) ? StringLookup.Get(-611983704) : modelName;

        return new StringPair(serialNumber, modelName);
    }

    /// <summary>
    /// The handler must be async void to match the event. The catch keeps exceptions from escaping
    /// it, because an exception leaving an async void method is rethrown on the synchronization
    /// context and can end the process.
    /// </summary>
    private async void OnEventLogChanged()
    {
        try
        {
            await this.CheckForNewCrashesAsync();
        }
        catch (Exception ex)
        {
            NLogger.Error("Checking the log entries failed.", ex);
        }
    }

    private void ShowReportDialog()
    {
        // Marks the dialog as shown before it opens, so that CheckForNewCrashesAsync does not show
        // it again.
        this.isReportDialogShown = true;
        // Brings the application's window to the front so the dialog that follows is visible.
        ProcessWindowHelper.ActivateProcessWindow(System.Diagnostics.Process.GetCurrentProcess());
        this.dialogService.ShowDialog(typeof(RenameProfileViewModel), ResourceStrings.GetText034(), null, SizeToContent.Manual, WindowStartupLocation.CenterOwner, false, false);
    }

    #endregion Private Methods
}
