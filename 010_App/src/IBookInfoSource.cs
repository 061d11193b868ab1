public interface IBookInfoSource
{
    /// <summary>
    /// Every field is returned as a string, including format and language; one a source doesn't give is empty.
    /// </summary>
    string GetTitle() => string.Empty;
    string GetAuthor() => string.Empty;
    string GetPublisher() => string.Empty;
    string GetLanguage() => string.Empty;
    string GetIsbn() => string.Empty;
    string GetIdentifier() => string.Empty;
    string GetFilePath() => string.Empty;
    string GetFormat() => string.Empty;
    string GetDescription() => string.Empty;
    string GetMediaType() => string.Empty;
}
