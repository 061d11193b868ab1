/// <summary>
/// Declares no members of its own beyond IProviderFactory.
/// </summary>
internal sealed class DefaultItem : IProviderFactory
{
    /// <summary>
    /// The providers' own sign-in settings are not in the repository, so no provider has a book
    /// info source and its sign-in page is not opened.
    /// </summary>
    public IBookInfoSource CreateProvider(string providerId) => null;
}
