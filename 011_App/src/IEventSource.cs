using System;
using System.Collections.Generic;
using ControlCenter.Services.Prompts;

public interface IEventSource
{
    /// <summary>
    /// Changed carries no arguments, so handlers must query GetItems or GetSummary again.
    /// </summary>
    event Action Changed;
    IEnumerable<LogEntryMatch> GetItems();
    ItemInfo GetSummary();
    DeviceDescriptor GetDevice();
    Measurement GetHistory();
}
