/// <summary>
/// Math graph manager interface
/// </summary>
public interface IGraphPanel
{
    /// <summary>
    /// Handlers receive only the new status text, with no sender argument.
    /// </summary>
    event System.Action<string> StatusChanged;

    void StartStatusListener();

    void StartFileListener();

    void SendFileToRunningInstance(string path);

    void StopFileListener();
}
