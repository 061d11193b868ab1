/// <summary>
/// The service's configuration key under HKEY_LOCAL_MACHINE.
/// </summary>
internal static class MsiConstants
{
    public const string ConfigurationSubKeyName = @"SOFTWARE\Zaltaria\UpdateService";
}
