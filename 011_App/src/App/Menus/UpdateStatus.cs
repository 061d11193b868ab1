/*
 * Names three update states; Unknown, as member zero, is the default value.
 */
namespace App.Menus
{
    public enum UpdateStatus
    {
        Unknown,
        UpToDate,
        UpdateAvailable
    }
}
