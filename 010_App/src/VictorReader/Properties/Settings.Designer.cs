namespace VictorReader.Properties;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
{
    private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

    public static Settings GetInstance()
    {
        return defaultInstance;
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("1")]
    public double AudioSpeed
    {
        get
        {
            return ((double)(this[global::StringDecoder.bfz(21315583)]));
        }
        set
        {
            this[global::StringDecoder.bfz(21315583)] = value;
        }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("11")]
    public int NavigationMode
    {
        get
        {
            return ((int)(this[global::StringDecoder.bfz(21315566)]));
        }
        set
        {
            this[global::StringDecoder.bfz(21315566)] = value;
        }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0")]
    public int TimeJumpSelection
    {
        get
        {
            return ((int)(this[global::StringDecoder.bfz(21315457)]));
        }
        set
        {
            this[global::StringDecoder.bfz(21315457)] = value;
        }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("14")]
    public int AudioNavigationMode
    {
        get
        {
            return ((int)(this[global::StringDecoder.bfz(21315513)]));
        }
        set
        {
            this[global::StringDecoder.bfz(21315513)] = value;
        }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool IsUpdate
    {
        get
        {
            return ((bool)(this[global::StringDecoder.bfz(21314647)]));
        }
        set
        {
            this[global::StringDecoder.bfz(21314647)] = value;
        }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("TextFormat")]
    public string DefaultFileFormat
    {
        get
        {
            return ((string)(this[global::StringDecoder.bfz(21314624)]));
        }
        set
        {
            this[global::StringDecoder.bfz(21314624)] = value;
        }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::System.Collections.Specialized.StringCollection FreeProviderIdFavorites
    {
        get
        {
            return ((global::System.Collections.Specialized.StringCollection)(this[global::StringDecoder.bfz(21314680)]));
        }
        set
        {
            this[global::StringDecoder.bfz(21314680)] = value;
        }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string LastUsedDirectory
    {
        get
        {
            return ((string)(this[global::StringDecoder.bfz(21314586)]));
        }
        set
        {
            this[global::StringDecoder.bfz(21314586)] = value;
        }
    }
}
