/// <summary>
/// Looks a URL up and tells whether it answers.
/// </summary>
public interface ILookupService
{
    Task<FetchResult> LookupAsync(string url, CancellationToken cancellationToken = default);
}
