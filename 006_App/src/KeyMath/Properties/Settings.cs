using System.Configuration;

namespace KeyMath.Properties
{
    public sealed partial class Settings
    {
        /// <summary>
        /// The accessors index the settings by ResourceStrings ids, while the settings are named after
        /// the properties: each id is registered as a copy of the setting its accessor reads.
        /// </summary>
        public Settings()
        {
            Properties.Add(new SettingsProperty(Properties[nameof(ShowGridOnGraph)]) { Name = ResourceStrings.GetString(-1188425667) });
            Properties.Add(new SettingsProperty(Properties[nameof(ShowGridOnTactilePreview)]) { Name = ResourceStrings.GetString(-1188425257) });
            Properties.Add(new SettingsProperty(Properties[nameof(XAxisLabel)]) { Name = ResourceStrings.GetString(-1188425226) });
            Properties.Add(new SettingsProperty(Properties[nameof(YAxisLabel)]) { Name = ResourceStrings.GetString(-1188425337) });
            Properties.Add(new SettingsProperty(Properties[nameof(AxisStep)]) { Name = ResourceStrings.GetString(-1188425324) });
            Properties.Add(new SettingsProperty(Properties[nameof(PolarMode)]) { Name = ResourceStrings.GetString(-1188425305) });
            Properties.Add(new SettingsProperty(Properties[nameof(DegreeMode)]) { Name = ResourceStrings.GetString(-1188425289) });
            Properties.Add(new SettingsProperty(Properties[nameof(ShowAxisOnTactilePreview)]) { Name = ResourceStrings.GetString(-1188425404) });
            Properties.Add(new SettingsProperty(Properties[nameof(AxisStepForTactilePreview)]) { Name = ResourceStrings.GetString(-1188425369) });
            Properties.Add(new SettingsProperty(Properties[nameof(GraphBoundaries)]) { Name = ResourceStrings.GetString(-1188425465) });
            Properties.Add(new SettingsProperty(Properties[nameof(IsUpdate)]) { Name = ResourceStrings.GetString(-1188425455) });
        }
    }
}
