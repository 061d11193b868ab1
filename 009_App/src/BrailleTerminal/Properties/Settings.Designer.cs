namespace BrailleTerminal.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings GetDefault() {
            return defaultInstance;
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ConfirmDelete {
            get {
                return ((bool)(this[global::App.Views.StringTable.qw(-1893623814)]));
            }
            set {
                this[global::App.Views.StringTable.qw(-1893623814)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("English US Duxbury grade 2")]
        public string PreferredTranslatorId {
            get {
                return ((string)(this[global::App.Views.StringTable.qw(-1893623866)]));
            }
            set {
                this[global::App.Views.StringTable.qw(-1893623866)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("utf-8")]
        public string PreferredEncoding {
            get {
                return ((string)(this[global::App.Views.StringTable.qw(-1893623894)]));
            }
            set {
                this[global::App.Views.StringTable.qw(-1893623894)] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool IsUpdate {
            get {
                return ((bool)(this[global::App.Views.StringTable.qw(-1893623886)]));
            }
            set {
                this[global::App.Views.StringTable.qw(-1893623886)] = value;
            }
        }
    }
}
