/// <summary>
/// Navigation parameter keys of the file hand-over from another copy.
/// </summary>
public static class NavigationParameterKey
{
    public static class KeyBrailleDocument
    {
        /// <summary>
        /// The editor reads a document under this key.
        /// </summary>
        public static readonly string Format = DocumentNavigationParameter.DOCUMENT;
    }
}
