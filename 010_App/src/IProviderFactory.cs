/// <summary>
/// Builds the IBookInfoSource for a provider, chosen by its string id.
/// </summary>
public interface IProviderFactory
{
    IBookInfoSource CreateProvider(string providerId);
}
