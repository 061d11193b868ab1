namespace UpdateLib.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("UpdateLib.Resources.strings", typeof(strings).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture { get; set; }
        
        public static string Cancelling => ResourceManager.GetString("Cancelling", Culture);
        
        public static string Downloading => ResourceManager.GetString("Downloading", Culture);
        
        public static string InstallFailed => ResourceManager.GetString("InstallFailed", Culture);
        
        public static string Installing => ResourceManager.GetString("Installing", Culture);
        
        public static string UpdateCompleted => ResourceManager.GetString("UpdateCompleted", Culture);
        
        public static string UpdateMonitorFailure => ResourceManager.GetString("UpdateMonitorFailure", Culture);
    }
}
