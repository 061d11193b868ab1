/// <summary>
/// The name the service logs under.
/// </summary>
internal static class App
{
    public const string SERVICE = "UpdateService";
}
