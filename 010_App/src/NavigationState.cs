/// <summary>
/// How a book is read (text, audio or both), and how a provider's sign-in answers with its token.
/// </summary>
public enum NavigationState
{
    None,
    Text,
    TextWithAudio,
    AudioWithText,
    AudioOnly,
    AudioWithNavigation,
    URL_AND_JSON,
    URL_AND_COOKIE
}
