/// <summary>
/// Initialize, Shutdown and Cleanup are separate members, each needing its own implementation.
/// </summary>
public interface ILifecycle
{
    void Initialize();
    void Shutdown();
    void Cleanup();
}
