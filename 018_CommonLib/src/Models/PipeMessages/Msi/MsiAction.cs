/*
 * Installer operations a pipe message can name, numbered 0 to 5 as declared.
 */
namespace CommonLib.Models.PipeMessages.Msi
{
    public enum MsiAction
    {
        Install,
        InstallRestartForeground,
        InstallRestartBackground,
        UpdateService,
        Uninstall,
        Upgrade
    }
}
