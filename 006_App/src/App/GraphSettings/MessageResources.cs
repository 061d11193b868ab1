namespace App.GraphSettings {
    /// <summary>
    /// The texts the designer part lacks; each is read under its own name.
    /// </summary>
    public sealed partial class MessageResources {
        public static string GetFileHeader() {
            return GetResourceManager().GetString("FileHeader", resourceCulture);
        }

        public static string GetGraphSettingsTitle() {
            return GetResourceManager().GetString("GraphSettingsTitle", resourceCulture);
        }

        public static string GetExportAllText() {
            return GetResourceManager().GetString("ExportAllText", resourceCulture);
        }

        public static string GetReadExpressionText() {
            return GetResourceManager().GetString("ReadExpressionText", resourceCulture);
        }

        public static string GetSaveText() {
            return GetResourceManager().GetString("SaveText", resourceCulture);
        }
    }
}
