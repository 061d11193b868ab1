namespace UpdateLib.Constants
{
    public static class UpdateConstants
    {
        public const string Word = "Word";

        public const string Excel = "Excel";

        public const string Outlook = "Outlook";

        /// <summary>
        /// Where downloads and release notes are kept until installed; a full path, so folder
        /// services that take a relative name use it as it is.
        /// </summary>
        public static readonly string TempUpdatesDir = Path.Combine(Path.GetTempPath(), "ControlCenterUpdates");

        /// <summary>
        /// The current user's Office key of an add-in: officeApplication is the Office program.
        /// </summary>
        public static string GetAddInRegistryKey(string officeApplication, string invariantName) =>
            $@"Software\Microsoft\Office\{officeApplication}\Addins\{invariantName}";
    }
}
