/*
 * Folder kinds. App through Config all equal Local, which is 0, so code that receives them cannot
 * tell them apart.
 */
namespace CommonLib.Models
{
    public enum LocalFolderType
    {
        Local,
        LocalCache,
        LocalShared,
        Roaming,
        Temporary,
        CommonProgramFiles,
        Logs,
        App = Local,
        DataFolder = Local,
        LocalData = Local,
        ConfigurationFolder = Local,
        Settings = Local,
        Backup = Local,
        Config = Local
    }
}
