namespace KeyMath.Properties
{
[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.13.0.0")]
public sealed partial class Settings : System.Configuration.ApplicationSettingsBase
{   

	private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));

	public static Settings GetSharedInstance()
	{
		return defaultInstance;
	}

    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool ShowGridOnGraph {
        get {
            return ((bool)(this[ResourceStrings.GetString(-1188425667)]));
        }
        set {
            this[ResourceStrings.GetString(-1188425667)] = value;
        }
    }
    
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool ShowGridOnTactilePreview {
        get {
            return ((bool)(this[ResourceStrings.GetString(-1188425257)]));
        }
        set {
            this[ResourceStrings.GetString(-1188425257)] = value;
        }
    }
    
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("x")]
    public string XAxisLabel {
        get {
            return ((string)(this[ResourceStrings.GetString(-1188425226)]));
        }
        set {
            this[ResourceStrings.GetString(-1188425226)] = value;
        }
    }
    
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("y")]
    public string YAxisLabel {
        get {
            return ((string)(this[ResourceStrings.GetString(-1188425337)]));
        }
        set {
            this[ResourceStrings.GetString(-1188425337)] = value;
        }
    }
    
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0")]
    public double AxisStep {
        get {
            return ((double)(this[ResourceStrings.GetString(-1188425324)]));
        }
        set {
            this[ResourceStrings.GetString(-1188425324)] = value;
        }
    }
    
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool PolarMode {
        get {
            return ((bool)(this[ResourceStrings.GetString(-1188425305)]));
        }
        set {
            this[ResourceStrings.GetString(-1188425305)] = value;
        }
    }
    
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool DegreeMode {
        get {
            return ((bool)(this[ResourceStrings.GetString(-1188425289)]));
        }
        set {
            this[ResourceStrings.GetString(-1188425289)] = value;
        }
    }
    
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("False")]
    public bool ShowAxisOnTactilePreview {
        get {
            return ((bool)(this[ResourceStrings.GetString(-1188425404)]));
        }
        set {
            this[ResourceStrings.GetString(-1188425404)] = value;
        }
    }
    
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("0")]
    public double AxisStepForTactilePreview {
        get {
            return ((double)(this[ResourceStrings.GetString(-1188425369)]));
        }
        set {
            this[ResourceStrings.GetString(-1188425369)] = value;
        }
    }
    
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("{\"left\":-5,\"right\":5,\"bottom\":-5,\"top\":5}")]
    public string GraphBoundaries {
        get {
            return ((string)(this[ResourceStrings.GetString(-1188425465)]));
        }
        set {
            this[ResourceStrings.GetString(-1188425465)] = value;
        }
    }
    
    [global::System.Configuration.UserScopedSettingAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Configuration.DefaultSettingValueAttribute("True")]
    public bool IsUpdate {
        get {
            return ((bool)(this[ResourceStrings.GetString(-1188425455)]));
        }
        set {
            this[ResourceStrings.GetString(-1188425455)] = value;
        }
    }
}
}

internal sealed class SettingDescriptorFactory
{
	public static ValueDescriptor CreateDescriptor(GraphOption setting)
	{

		return setting switch
		{
			GraphOption.LeftBoundary => new ValueDescriptor(App.GraphSettings.MessageResources.GetText39(), typeof(double), setting, ResourceStrings.GetString(-1188424795)),
			GraphOption.RightBoundary => new ValueDescriptor(App.GraphSettings.MessageResources.GetText46(), typeof(double), setting, ResourceStrings.GetString(-1188424795)),
			GraphOption.TopBoundary => new ValueDescriptor(App.GraphSettings.MessageResources.GetText54(), typeof(double), setting, ResourceStrings.GetString(-1188424795)),
			GraphOption.BottomBoundary => new ValueDescriptor(App.GraphSettings.MessageResources.GetText04(), typeof(double), setting, ResourceStrings.GetString(-1188424795)),
			GraphOption.ShowGridOnGraph => new ValueDescriptor(App.GraphSettings.MessageResources.GetText51(), typeof(bool), setting, ResourceStrings.GetString(-1188424890)),
			GraphOption.ShowGridOnTactilePreview => new ValueDescriptor(App.GraphSettings.MessageResources.GetText52(), typeof(bool), setting, ResourceStrings.GetString(-1188424871)),
			GraphOption.ShowAxisOnTactilePreview => new ValueDescriptor(App.GraphSettings.MessageResources.GetText50(), typeof(bool), setting, ResourceStrings.GetString(-1188424839)),
			GraphOption.XAxisLabel => new ValueDescriptor(App.GraphSettings.MessageResources.GetText56(), typeof(string), setting, ResourceStrings.GetString(-1188424923)),
			GraphOption.YAxisLabel => new ValueDescriptor(App.GraphSettings.MessageResources.GetText57(), typeof(string), setting, ResourceStrings.GetString(-1188425529)),
			GraphOption.AxisStep => new ValueDescriptor(App.GraphSettings.MessageResources.GetText02(), typeof(double), setting, ResourceStrings.GetString(-1188425511)),
			GraphOption.AxisStepForTactilePreview => new ValueDescriptor(App.GraphSettings.MessageResources.GetText03(), typeof(double), setting, ResourceStrings.GetString(-1188425480)),
			GraphOption.PolarMode => new ValueDescriptor(App.GraphSettings.MessageResources.GetText45(), typeof(bool), setting, ResourceStrings.GetString(-1188425575)),
			GraphOption.DegreeMode => new ValueDescriptor(App.GraphSettings.MessageResources.GetText08(), typeof(bool), setting, ResourceStrings.GetString(-1188425539)),
			_ => new ValueDescriptor(string.Empty, typeof(object), setting, string.Empty)
		};
	}
}
