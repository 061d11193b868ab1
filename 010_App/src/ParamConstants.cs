/// <summary>
/// The parameters the provider and category screens pass on: the provider, the category, and the
/// page of books to list (read under its hidden name).
/// </summary>
internal static class ParamConstants
{
    public const string Provider = nameof(Provider);

    public const string Category = nameof(Category);

    public static readonly string ContentProviderNavigationContext = StringDecoder.Decode(21318002);
}
