/*
 * Declares the contracts for a power and launcher menu: a host that reports time, connection and
 * battery state and raises change notifications, a store of pinned and launchable shell items, the
 * power operations, and a small enumeration pattern where a source creates a cursor and a typed
 * enumerator adds a typed current value and release.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Media;

/// <summary>
/// Values are set explicitly, so reordering members keeps their numbers.
/// </summary>
public enum BatteryState
{
    Charging = 0,
    Discharging = 1,
    Unknown = 2,
}

public interface IWorkflowHost
{
    (string, string) GetCurrentTimeTexts();

    ConnectionInfo GetConnectionInfo();

    BatteryStatus GetStatusReport();

    /// <summary>
    /// Handlers are attached and detached in pairs.
    /// </summary>
    void AddPowerStatusChanged(Action handler);

    void RemovePowerStatusChanged(Action handler);

    void AddNetworkChanged(Action handler);

    void RemoveNetworkChanged(Action handler);
}

internal interface ITypedEnumerator<T> : ICursor, IReleasable
{
    /// <summary>
    /// The new modifier hides the object-returning GetCurrent, so typed callers get T without a
    /// cast.
    /// </summary>
    new T GetCurrent();
}

internal interface ICursor
{
    bool MoveNext();

    object GetCurrent();

    void Reset();
}

internal interface IEnumeratorSource
{
    ICursor CreateCursor();
}

public interface IRepositoryItemStore
{
    bool HasChanges();

    void SetDirty(bool value);

    IEnumerable<ShellItem> GetPinnedApps();

    bool Launch(ShellItem item);

    ShellItem FindByName(string name);

    bool Pin(ShellItem item);

    bool Unpin(ShellItem item);

    bool IsPinned(ShellItem item);

    Task<IEnumerable<ShellItem>> GetAddedItemsAsync();

    Task<IEnumerable<ShellItem>> GetRemovedItemsAsync();

    Task<IEnumerable<ShellItem>> GetAllItemsAsync();

    Task<IEnumerable<ShellItem>> WhereAsync(Func<ShellItem, bool> predicate);

    ImageSource GetThumbnail(ShellItem source);

    IEnumerable<ShellItem> GetLaunchItems(string directoryPath);

    void Refresh();
}

public interface IOperationSteps
{
    void Lock();

    void Sleep();

    void ShutDown();

    void Restart();

    void LogOff();
}

/// <summary>
/// Gives typed access next to the untyped CreateCursor it inherits.
/// </summary>
internal interface ITypedEnumerable<T> : IEnumeratorSource
{
    ITypedEnumerator<T> GetEnumerator();
}

internal interface IReleasable
{
    void Release();
}
