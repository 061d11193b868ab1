namespace StmEncodeDecode
{
    /// <summary>
    /// Hidden strings: each id gives back its own digits, so no text is recovered.
    /// </summary>
    internal static class Resources
    {
        public static string GetResource(int id) => id.ToString();
    }
}
