namespace KeyBRF.Resources.Strings {
    /// <summary>
    ///   A strongly-typed resource class, for looking up the editor's texts (Strings.resx).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Strings {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::System.Resources.ResourceManager("KeyBRF.Resources.Strings.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string ViewModelMarker => ResourceManager.GetString("ViewModelMarker");
        internal static string BlankPageLoaded => ResourceManager.GetString("BlankPageLoaded");
        internal static string BLANK_PAGE_FILENAME => ResourceManager.GetString("BLANK_PAGE_FILENAME");
        internal static string LifeCycleEvent => ResourceManager.GetString("LifeCycleEvent");
        internal static string FileLoaded => ResourceManager.GetString("FileLoaded");
        internal static string Warning => ResourceManager.GetString("Warning");
        internal static string BrailleOn8DotWarning => ResourceManager.GetString("BrailleOn8DotWarning");
        internal static string InformationTitle => ResourceManager.GetString("InformationTitle");
        internal static string ConfirmationChangeMessage => ResourceManager.GetString("ConfirmationChangeMessage");
        internal static string ToastMessageCursorKeysDisabled => ResourceManager.GetString("ToastMessageCursorKeysDisabled");
        internal static string ToastMessageEditModeEnabled => ResourceManager.GetString("ToastMessageEditModeEnabled");
    }
}
