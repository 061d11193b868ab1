/// <summary>
/// Declares no members of its own beyond IProviderFactory.
/// </summary>
internal sealed class DefaultItem : IProviderFactory
{
}
