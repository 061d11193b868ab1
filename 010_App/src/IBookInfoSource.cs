public interface IBookInfoSource
{
    /// <summary>
    /// Every field is returned as a string, including format and language.
    /// </summary>
    string GetTitle();
    string GetAuthor();
    string GetPublisher();
    string GetLanguage();
    string GetIsbn();
    string GetIdentifier();
    string GetFilePath();
    string GetFormat();
    string GetDescription();
    string GetMediaType();
}
