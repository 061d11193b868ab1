using System.Text.Json;
using UpdateLib.Models.Acapela;
using UpdateLib.Models.Builds;

namespace UpdateLib.Services
{
    /// <summary>
    /// The assets this library has installed, kept in installed.json under the data folder, and the
    /// voices folder.
    /// </summary>
    internal sealed class InstalledAssetStore
    {
        private readonly object _lock = new();

        public static string DataFolder => string.IsNullOrEmpty(Properties.Settings.Default.DataFolder)
            ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UpdateLib")
            : Properties.Settings.Default.DataFolder;

        public static string VoicesFolder => Path.Combine(DataFolder, "Voices");

        private static string RecordFile => Path.Combine(DataFolder, "installed.json");

        /// <summary>
        /// Set when an installer asked for the computer to restart.
        /// </summary>
        public bool IsRestartRequired { get; set; }

        public List<Build> GetAll()
        {
            lock (_lock)
            {
                return File.Exists(RecordFile)
                    ? JsonSerializer.Deserialize<List<Build>>(File.ReadAllText(RecordFile), AppcastReader.JsonOptions) ?? []
                    : [];
            }
        }

        /// <summary>
        /// Records the asset as installed in its version, in place of any earlier one with its id.
        /// </summary>
        public void Record(Build asset) => Update(all => all.RemoveAll(b => b.Id == asset.Id), asset);

        public void RemoveVoice(string name) => Update(all => all.RemoveAll(b => b is Voice voice && voice.Name == name), null);

        private void Update(Action<List<Build>> change, Build added)
        {
            lock (_lock)
            {
                List<Build> all = GetAll();
                change(all);
                if (added != null)
                {
                    all.Add(added);
                }
                Directory.CreateDirectory(DataFolder);
                File.WriteAllText(RecordFile, JsonSerializer.Serialize(all, AppcastReader.JsonOptions));
            }
        }
    }
}
