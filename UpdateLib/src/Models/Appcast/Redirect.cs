namespace UpdateLib.Models.Appcast
{
    /// <summary>
    /// Where the installer of the suite is downloaded from.
    /// </summary>
    public sealed class Redirect
    {
        public string Url { get; set; }
    }
}
