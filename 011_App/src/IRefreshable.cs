/// <summary>
/// Contract with one member, Refresh, taking no arguments and returning nothing.
/// </summary>
public interface IRefreshable
{
    void Refresh();
}
