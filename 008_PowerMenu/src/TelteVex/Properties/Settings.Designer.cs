namespace TelteVex.Properties;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
{
    public Settings()
    {
        // The app list's reset reads the default list under a hidden name: that name is a copy of PinnedAppsList.
        Properties.Add(new global::System.Configuration.SettingsProperty(Properties[nameof(PinnedAppsList)]) { Name = StringLookup.GetString(668614255) });
    }

    private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

    public static Settings GetDefault()
    {
        return defaultInstance;
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool IsUpdate
    {
        get
        {
            return ((bool)(this["IsUpdate"]));
        }
        set
        {
            this["IsUpdate"] = value;
        }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("")]
    public string SystemLanguage
    {
        get
        {
            return ((string)(this["SystemLanguage"]));
        }
        set
        {
            this["SystemLanguage"] = value;
        }
    }

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("[{\"FullPath\":\"C:\\\\ProgramData\\\\Microsoft\\\\Windows\\\\Start Menu\\\\Programs\\\\Excel.lnk\",\"Name\":\"Excel\",\"DisplayName\":\"Excel\"},{\"FullPath\":\"C:\\\\ProgramData\\\\Microsoft\\\\Windows\\\\Start" +
        " Menu\\\\Programs\\\\Outlook (classic).lnk\",\"Name\":\"Outlook (classic)\",\"DisplayName\":\"Outlook (classic)\"},{\"FullPath\":\"C:\\\\ProgramData\\\\Microsoft\\\\Windows\\\\Star" +
        "t Menu\\\\Programs\\\\PowerPoint.lnk\",\"Name\":\"PowerPoint\",\"DisplayName\":\"PowerPoint\"},{\"FullPath\":\"C:\\\\ProgramData\\\\Microsoft\\\\Windows\\\\Start Menu\\" +
        "\\Programs\\\\Word.lnk\",\"Name\":\"Word\",\"DisplayName\":\"Word\"},{\"FullPath\":\"C:\\\\ProgramData\\\\Microsoft\\\\Windows\\\\Start Menu\\\\Programs\\\\Microsoft Edge.lnk\",\"Name" +
        "\":\"Microsoft Edge\",\"DisplayName\":\"Microsoft Edge\"},{\"FullPath\":\"C:\\\\ProgramData\\\\Microsoft\\\\Windows\\\\Start Menu\\\\Programs\\\\Braille Terminal.lnk\",\"Name\":\"Bra" +
        "ille Terminal\",\"DisplayName\":\"Braille Terminal\"},{\"FullPath\":\"shell:AppsFolder\\\\bnw-keybrf_620vaeqw59d26!App\",\"Name\":\"bnw-keybrf_620vaeqw59d26\",\"DisplayName\":\"Brai" +
        "lle Editor: KeyBRF\"},{\"FullPath\":\"shell:AppsFolder\\\\bnw-keyfiles_620vaeqw59d26!App\",\"Name\":\"bnw-keyfiles_620vaeqw59d26\",\"DisplayName\":\"File Manager: KeyFiles\"},{\"" +
        "FullPath\":\"shell:AppsFolder\\\\bnw-keymath_620vaeqw59d26!App\",\"Name\":\"bnw-keymath_620vaeqw59d26\",\"DisplayName\":\"Math Editor: KeyMath\"},{\"FullPath\":\"shell:AppsFolder\\\\" +
        "bnw-victorreader_620vaeqw59d26!App\",\"Name\":\"bnw-victorreader_620vaeqw59d26\",\"DisplayName\":\"Victor Reader\"}]")]
    public string PinnedAppsList
    {
        get
        {
            return ((string)(this["PinnedAppsList"]));
        }
        set
        {
            this["PinnedAppsList"] = value;
        }
    }
}
