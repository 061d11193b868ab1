/// <summary>
/// Exposes only Start and IsRunning; there is no stop member on this contract.
/// </summary>
public interface IStartable
{
    void Start();
    bool IsRunning();
}
