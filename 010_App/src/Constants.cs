/// <summary>
/// Header every provider request carries: replies come uncompressed.
/// </summary>
internal static class Constants
{
    public const string HEADER_ACCEPT_ENCODING = "Accept-Encoding";

    public const string HEADER_VALUE_IDENTITY = "identity";
}
