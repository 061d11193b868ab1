using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Media;

public enum BatteryState
{
    /// <summary>
    /// The values are explicit, so default(BatteryState) is 0, which is Charging, not Unknown.
    /// Renumbering would change what stored or compared numbers mean.
    /// </summary>
    Charging = 0,
    Discharging = 1,
    Unknown = 2,
}

public interface IWorkflowHost
{
    (string, string) GetCredentials();

    ConnectionInfo GetConnectionInfo();

    BatteryStatus GetStatusReport();

    void AddCompleted(Action handler);

    void RemoveCompleted(Action handler);

    void AddFaulted(Action handler);

    void RemoveFaulted(Action handler);
}

internal interface ITypedEnumerator<T> : ICursor, IReleasable
{
    /// <summary>
    /// This hides ICursor.GetCurrent, which returns object, so implementers must provide both
    /// members. Callers holding only an ICursor get the untyped result.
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

    IEnumerable<ShellItem> GetAll();

    bool Contains(ShellItem item);

    ShellItem FindByName(string name);

    bool Remove(ShellItem item);

    bool Add(ShellItem item);

    bool Update(ShellItem item);

    Task<IEnumerable<ShellItem>> GetAllAsync();

    Task<IEnumerable<ShellItem>> GetArchivedAsync();

    Task<IEnumerable<ShellItem>> GetPendingAsync();

    Task<IEnumerable<ShellItem>> WhereAsync(Func<ShellItem, bool> predicate);

    ImageSource GetThumbnail(ShellItem source);

    IEnumerable<ShellItem> Search(string query);

    void Refresh();
}

public interface IOperationSteps
{
    void Begin();

    void Advance();

    void Suspend();

    void Restart();

    void Finish();
}

internal interface ITypedEnumerable<T> : IEnumeratorSource
{
    /// <summary>
    /// This returns the typed cursor, while CreateCursor from IEnumeratorSource returns an untyped
    /// one.
    /// </summary>
    ITypedEnumerator<T> GetEnumerator();
}

internal interface IReleasable
{
    void Release();
}
