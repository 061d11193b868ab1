namespace FileManagerLib.Resources.Shortcuts {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class BrailleShortcuts {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal BrailleShortcuts() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FileManagerLib.Resources.Shortcuts.BrailleShortcuts", typeof(BrailleShortcuts).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Space+C.
        /// </summary>
        public static string CopyShortcut {
            get {
                return ResourceManager.GetString("CopyShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Space+X.
        /// </summary>
        public static string CutShortcut {
            get {
                return ResourceManager.GetString("CutShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delete.
        /// </summary>
        public static string DeleteShortcut {
            get {
                return ResourceManager.GetString("DeleteShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Space+D.
        /// </summary>
        public static string DriveSelectionShortcut {
            get {
                return ResourceManager.GetString("DriveSelectionShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Space+N.
        /// </summary>
        public static string NewFolderShortcut {
            get {
                return ResourceManager.GetString("NewFolderShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Space+V.
        /// </summary>
        public static string PasteShortcut {
            get {
                return ResourceManager.GetString("PasteShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to F2.
        /// </summary>
        public static string RenameShortcut {
            get {
                return ResourceManager.GetString("RenameShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Space+F.
        /// </summary>
        public static string SearchShortcut {
            get {
                return ResourceManager.GetString("SearchShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Space+S.
        /// </summary>
        public static string SortShortcut {
            get {
                return ResourceManager.GetString("SortShortcut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Space+W.
        /// </summary>
        public static string WhereAmIShortcut {
            get {
                return ResourceManager.GetString("WhereAmIShortcut", resourceCulture);
            }
        }
    }
}
