/// <summary>
/// Initialize, Shutdown and ShowMainWindow are separate members, each needing its own implementation.
/// </summary>
public interface ILifecycle
{
    void Initialize();
    void Shutdown();
    void ShowMainWindow();
}
