/*
 * Watches the Windows Application log and raises Changed once two seconds pass with no further
 * error entry, so a burst of errors gives one notification. GetCrashEntries reads "Application
 * Error" events from the last two hours and keeps those whose description matches the executable
 * pattern. The other methods read operating system, battery and memory figures through WMI and
 * ComputerInfo. Constructor failures are logged; a null log makes GetCrashEntries return an empty
 * list, and a null timer makes OnEntryWritten ignore entries.
 */
using System.Diagnostics;
using ControlCenter.Services.Prompts;
using System.Diagnostics.Eventing.Reader;
using System.Management;
using System.Text.RegularExpressions;
using System.Timers;
using Zaltaria.NLogger;

public sealed record StringPair(string First, string Second);
public sealed record LogEntryMatch(string MatchText, DateTime Timestamp, string? Description);

internal sealed partial class CrashMonitor : IEventSource
{
    private EventLog? _applicationLog;
    private System.Timers.Timer? _debounceTimer;

    public event Action? Changed;

    /// <summary>
    /// Case-insensitive; Match returns the first listed name found in the description, such as
    /// "KeyMath.exe", and that text becomes LogEntryMatch.MatchText.
    /// </summary>
    [GeneratedRegex(@"(?i)(BNWindowsService|ControlCenter|KeyBRF|KeyFiles|KeyMath|TelteVex|VictorReader).exe")]
    public static partial Regex GetErrorPattern();

    public CrashMonitor()
    {
        try
        {
            _applicationLog = new EventLog("Application");
            _applicationLog.EntryWritten += OnEntryWritten;
            _applicationLog.EnableRaisingEvents = true;
            
            // AutoReset false makes each Start fire Elapsed once after 2000 ms.
            _debounceTimer = new System.Timers.Timer(2000);
            _debounceTimer.AutoReset = false;
            _debounceTimer.Elapsed += OnDebounceTimerElapsed;
        }
        catch (Exception ex)
        {
            NLogger.Error("CrashMonitor - Constructor Exception!", ex, "CrashMonitor::CrashMonitor", 45);
        }
    }

    private void OnDebounceTimerElapsed(object? sender, ElapsedEventArgs e) =>
        Changed?.Invoke();

    private void OnEntryWritten(object sender, EntryWrittenEventArgs e)
    {
        // Only Error entries restart the debounce.
        if (e.Entry.EntryType != EventLogEntryType.Error || _debounceTimer == null) return;
        // Stop then Start restarts the countdown, so errors at 0 s and 1.5 s raise Changed once,
        // at 3.5 s.
        _debounceTimer.Stop();
        _debounceTimer.Start();
    }

    public IEnumerable<LogEntryMatch> GetCrashEntries()
    {
        var crashes = new List<LogEntryMatch>();
        if (_applicationLog == null) return crashes;

        const string eventSource = "Application Error";

        try
        {
            // The XPath filter limits the reader to events from the "Application Error" provider.
            EventLogQuery query = new("Application", PathType.LogName, $"*[System[Provider[@Name='{eventSource}']]]");
            using EventLogReader reader = new(query);

            EventRecord? curEvent;
            // The cutoff is two hours before now; events older than that, or with no timestamp,
            // are skipped.
            var yesterday = DateTime.Now.AddHours(-2);
            while ((curEvent = reader.ReadEvent()) != null)
            {
                if (curEvent.TimeCreated == null || curEvent.TimeCreated < yesterday)
                    continue;

                var description = curEvent.FormatDescription();
                if (string.IsNullOrWhiteSpace(description)) continue;

                var match = GetErrorPattern().Match(description);

                if (!match.Success) continue;

                crashes.Add(new LogEntryMatch(match.Value, curEvent.TimeCreated.Value, description));
            }
        }
        catch (UnauthorizedAccessException)
        {
            // ignore as we cannot check
        }

        return crashes;
    }
    
    public ItemInfo GetOperatingSystemInfo()
    {
        // First throws if WMI returns no operating system row.
        var osInfo = new ManagementObjectSearcher("SELECT Caption, Version, OSArchitecture FROM Win32_OperatingSystem").Get().Cast<ManagementObject>().First();
        return new ItemInfo(osInfo["Caption"] as string, osInfo["Version"] as string, osInfo["OSArchitecture"] as string);
    }
    
    public DeviceDescriptor GetBatteryInfo()
    {
        var batteryInfo = new ManagementObjectSearcher("SELECT Chemistry, DeviceID, EstimatedChargeRemaining, DesignCapacity, FullChargeCapacity FROM Win32_Battery").Get().Cast<ManagementObject>().FirstOrDefault();
        ManagementObject? cycleInfo = null;
        try
        {
            // The BatteryCycleCount class is queried in root\WMI; a ManagementException leaves
            // cycleInfo null.
            cycleInfo = new ManagementObjectSearcher("root\\WMI", "SELECT CycleCount FROM BatteryCycleCount").Get().Cast<ManagementObject>().FirstOrDefault();
        }
        catch (ManagementException)
        {
            // no battery cycle data on this machine
        }
        // With no battery row every field is null, and the casts give null when a value is not of
        // the expected type.
        return new DeviceDescriptor(batteryInfo?["Chemistry"]?.ToString(), batteryInfo?["DeviceID"] as string, batteryInfo?["EstimatedChargeRemaining"] as ushort?, batteryInfo?["DesignCapacity"] as uint?, batteryInfo?["FullChargeCapacity"] as uint?, cycleInfo?["CycleCount"] as uint?);
    }
    
    public Measurement GetMemoryInfo()
    {
        var mem = new Microsoft.VisualBasic.Devices.ComputerInfo();
        // Bytes divided by 1024 three times gives gibibytes.
        var totalMemGB = (mem.TotalPhysicalMemory / 1024.0 / 1024.0 / 1024.0);
        // Percent used, rounded: 16 GB total with 4 GB available gives 12 / 16 * 100 = 75.
        var memoryUsed = (int)Math.Round((double)(mem.TotalPhysicalMemory - mem.AvailablePhysicalMemory) / mem.TotalPhysicalMemory * 100.0);
        return new Measurement(totalMemGB, memoryUsed);
    }

}
