using System.Configuration;
using App.Views;

namespace BrailleTerminal.Properties
{
    internal sealed partial class Settings
    {
        /// <summary>
        /// The accessors read the settings under hidden names: each name is registered as a copy
        /// of its setting (type, default and provider), so reads, writes and Save work.
        /// </summary>
        public Settings()
        {
            Properties.Add(new SettingsProperty(Properties[nameof(ConfirmDelete)]) { Name = StringTable.qw(-1893623814) });
            Properties.Add(new SettingsProperty(Properties[nameof(PreferredTranslatorId)]) { Name = StringTable.qw(-1893623866) });
            Properties.Add(new SettingsProperty(Properties[nameof(PreferredEncoding)]) { Name = StringTable.qw(-1893623894) });
            Properties.Add(new SettingsProperty(Properties[nameof(IsUpdate)]) { Name = StringTable.qw(-1893623886) });
        }
    }
}
