/// <summary>
/// The magazine list's parameter for the page of magazines to list, read under its hidden name.
/// </summary>
internal static class DolphinPageNavigationParams
{
    public static readonly string CurrentLibrary = StringDecoder.Decode(21316193);
}
