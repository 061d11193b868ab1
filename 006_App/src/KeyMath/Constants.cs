namespace KeyMath
{
    /// <summary>
    /// The program's logger name and port, and the extension of the notebook files it opens.
    /// </summary>
    internal static class Constants
    {
        public const string LOGGER_NAME = "KeyMath";
        /// <summary>
        /// NLogger's own default port.
        /// </summary>
        public const string LOGGER_UDP_PORT = "9999";
        public const string FILE_EXTENSION = ".brf";
    }
}
