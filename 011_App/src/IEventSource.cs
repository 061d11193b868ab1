using System;
using System.Collections.Generic;
using ControlCenter.Services.Prompts;

public interface IEventSource
{
    /// <summary>
    /// Changed carries no arguments, so handlers must query GetCrashEntries again.
    /// </summary>
    event Action Changed;
    IEnumerable<LogEntryMatch> GetCrashEntries();
    ItemInfo GetOperatingSystemInfo();
    DeviceDescriptor GetBatteryInfo();
    Measurement GetMemoryInfo();
}
