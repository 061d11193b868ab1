/*
 * Builds a book's opening options from a book-info source. Where the source gives null, it falls
 * back to named values among the render infos, sometimes to a second name, and for some fields to
 * a fixed decoded default. The media type maps to a reading state through a fixed table, and a
 * media overlay turns a plain Text state into TextWithAudio. The cache key is built last from the
 * path and the version.
 */
using System.Collections.Generic;
using Zaltaria.Platforms.Windows.Dolphin.Wrapper.Core.Models;

public sealed partial class BookOpenOptions
{
    /// <summary>
    /// Media types not in this table, or empty ones, leave ReadingState as None. Keys use the
    /// dictionary's default comparer, so the lookup is case-sensitive.
    /// </summary>
    private readonly Dictionary<string, NavigationState> _navigationStates = new Dictionary<string, NavigationState>
    {
        { StringDecoder.Decode(21300793), NavigationState.Text },
        { StringDecoder.Decode(21300944), NavigationState.AudioWithText },
        { StringDecoder.Decode(21300929), NavigationState.AudioOnly },
        { StringDecoder.Decode(21300978), NavigationState.AudioWithNavigation }
    };

    private readonly string _defaultValue = StringDecoder.Decode(21300969);

    public BookOpenOptions(string path, List<RenderInfo> renderInfos, IBookInfoSource bookInfo)
    {
        Path = path;
        // ?? falls back only on null, so an empty title from the source is kept rather than looked
        // up among the render infos.
        Title = bookInfo.GetTitle() ?? ContextHolder.FindValue(renderInfos, StringDecoder.Decode(21300884));
        Author = bookInfo.GetAuthor() ?? ContextHolder.FindValue(renderInfos, StringDecoder.Decode(21300877));
        Format = bookInfo.GetFormat();
        // The source is tried first, then the first render-info name, then the second. The later
        // lookups run only while the earlier ones give null.
        Publisher = bookInfo.GetPublisher() ?? ContextHolder.FindValue(renderInfos, StringDecoder.Decode(21300907)) ?? ContextHolder.FindValue(renderInfos, StringDecoder.Decode(21301057));
        Language = bookInfo.GetLanguage() ?? ContextHolder.FindValue(renderInfos, StringDecoder.Decode(21301115)) ?? ContextHolder.FindValue(renderInfos, StringDecoder.Decode(21301012));
        Isbn = bookInfo.GetIsbn() ?? ContextHolder.FindValue(renderInfos, StringDecoder.Decode(21301041)) ?? ContextHolder.FindValue(renderInfos, StringDecoder.Decode(21301038));
        Subject = ContextHolder.FindValue(renderInfos, StringDecoder.Decode(21301187));
        MediaType = bookInfo.GetMediaType();
        if (!string.IsNullOrEmpty(MediaType) && _navigationStates.TryGetValue(MediaType, out NavigationState state))
        {
            ReadingState = state;
        }
        else
        {
            ReadingState = NavigationState.None;
        }
        Description = bookInfo.GetDescription() ?? ContextHolder.FindValue(renderInfos, StringDecoder.Decode(21301233));
        // Version and Password never come from the book-info source: each is read from the render
        // infos or takes its decoded default.
        Version = ContextHolder.FindValue(renderInfos, StringDecoder.Decode(21301231)) ?? StringDecoder.Decode(21301131);
        Password = ContextHolder.FindValue(renderInfos, StringDecoder.Decode(21301183)) ?? StringDecoder.Decode(21300315);
        HasMediaOverlay = ContextHolder.IsEnabled(renderInfos, StringDecoder.Decode(21300297));
        if (HasMediaOverlay)
        {
            NavigationState? currentState = ReadingState;
            // Only Text is upgraded. For example, AudioOnly with an overlay stays AudioOnly, and
            // None stays None.
            if (currentState == NavigationState.Text)
            {
                ReadingState = NavigationState.TextWithAudio;
            }
        }
        IsFixedLayout = ContextHolder.IsEnabled(renderInfos, StringDecoder.Decode(21300351));
        IsRightToLeft = ContextHolder.IsEnabled(renderInfos, StringDecoder.Decode(21300247));
        FilePath = bookInfo.GetFilePath();
        // This has to stay last, because the key concatenates Path and Version, and both must
        // already be set.
        CacheKey = BuildCacheKey();
    }

    public string Path { get; }

    public string Title { get; init; }

    public string Author { get; init; }

    public string Format { get; init; }

    public string Publisher { get; init; }

    public string Language { get; init; }

    public string Isbn { get; init; }

    public string Subject { get; init; }

    public string MediaType { get; init; }

    public NavigationState? ReadingState { get; init; }

    public string Description { get; init; }

    public string Version { get; }

    public string Password { get; init; }

    public bool HasMediaOverlay { get; init; }

    public bool IsFixedLayout { get; init; }

    public bool IsRightToLeft { get; init; }

    public string FilePath { get; init; }

    /// <summary>
    /// CacheKey has a public setter, so once it is set from outside it no longer follows Path and
    /// Version.
    /// </summary>
    public string CacheKey { get; set; }

    /// <summary>
    /// The provider the options were built for.
    /// </summary>
    public string Id => Path;

    /// <summary>
    /// ProviderName simply returns Title, so it carries the same source and render-info fallbacks.
    /// </summary>
    public string ProviderName => Title;

    /// <summary>
    /// The provider's sign-in page; the providers' own sign-in settings are not in the
    /// repository, so nothing sets it yet.
    /// </summary>
    public string CodeChallengeURL { get; init; }

    public string TokenURL { get; init; }

    public string AuthenticationType { get; init; }

    /// <summary>
    /// How the provider answers with its token: in a JSON reply or in a cookie.
    /// </summary>
    public NavigationState GetRequestTokenResponseType() => ReadingState ?? NavigationState.None;

    /// <summary>
    /// A null ReadingState counts as None here, so the result is true only when the state is
    /// exactly URL_AND_COOKIE.
    /// </summary>
    public bool IsLastRefreshCookieResponse() => GetRequestTokenResponseType() == NavigationState.URL_AND_COOKIE;

    private string BuildCacheKey() => string.Concat(Path, Version);
}
