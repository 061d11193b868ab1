/// <summary>
/// The kinds of content provider the category items tell apart: the central library and the
/// user's own books.
/// </summary>
public enum ProviderType
{
    VictorCentral,
    MyBooks
}
