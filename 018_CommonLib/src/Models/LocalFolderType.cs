namespace CommonLib.Models
{
    /// <summary>
    /// Selects the base folder used by ILocalDataService.
    /// </summary>
    public enum LocalFolderType
    {
        Local,
        LocalCache,
        LocalShared,
        Roaming,
        Temporary,
        CommonProgramFiles,
        Settings,
        Backup,
        Logs,
        Config,
        App = Local,
        DataFolder = Local,
        LocalData = Local,
        ConfigurationFolder = Local
    }
}
