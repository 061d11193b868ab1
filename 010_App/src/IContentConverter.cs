using System.Threading.Tasks;

public interface IContentConverter
{
    Task<AuthSession> ConvertContentAsync(BookOpenOptions options);

    /// <summary>
    /// Same as ConvertContentAsync, with an explicit format string.
    /// </summary>
    Task<AuthSession> ConvertContentWithFormatAsync(BookOpenOptions options, string format);
}
