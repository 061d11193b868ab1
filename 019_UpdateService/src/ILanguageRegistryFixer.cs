/// <summary>
/// Translates the registered product names into the language of a session's user.
/// </summary>
public interface ILanguageRegistryFixer
{
    Task TranslateProductNamesAsync(uint sessionId = 1);
}
