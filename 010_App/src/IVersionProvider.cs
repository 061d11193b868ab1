/// <summary>
/// Reports a version as an unsigned integer through GetVersion.
/// </summary>
public interface IVersionProvider
{
    uint GetVersion();
}
