/// <summary>
/// Exposes only ActivateMainWindow and IsMainWindowActive; there is no stop member on this contract.
/// </summary>
public interface IStartable
{
    void ActivateMainWindow();
    bool IsMainWindowActive();
}
