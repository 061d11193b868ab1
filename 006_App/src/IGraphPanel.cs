/// <summary>
/// Math graph manager interface
/// </summary>
public interface IGraphPanel
{
    /// <summary>
    /// Handlers receive only the new status text, with no sender argument.
    /// </summary>
    event System.Action<string> StatusChanged;

    void Start();

    void Stop();

    void Navigate(string expression);

    void Refresh();
}
