/// <summary>
/// Navigation parameter keys of the file menu items.
/// </summary>
public static class CommonResources
{
    public static class Parameters
    {
        /// <summary>
        /// The editor reads a document under this key.
        /// </summary>
        public static readonly string BrailleDocument = DocumentNavigationParameter.DOCUMENT;
    }
}
