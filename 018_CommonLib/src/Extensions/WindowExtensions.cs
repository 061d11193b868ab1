/*
 * Closes a loaded window while tolerating WPF state errors. DialogResult is set only when it is
 * still unset, and a failure there is logged without stopping the close. Invalid-operation
 * failures are logged at debug level and all other exceptions as warnings.
 */
using System.Windows;
using Zaltaria.NLogger;

namespace CommonLib.Extensions;

public static class WindowExtensions
{
    public static void SafelyClose(this Window window, bool dialogResultIfNotSet = false)
    {
        if (window == null || !window.IsLoaded)
            return;

        try
        {
            try
            {
                // Setting DialogResult throws InvalidOperationException when the window was not
                // shown as a dialog, so that case is caught here and Close still runs.
                window.DialogResult ??= dialogResultIfNotSet;
            }
            catch (InvalidOperationException ex)
            {
                NLogger.Debug($"Set DialogResult of Window[{window?.Title}] is not successful! " + ex.Message, nameof(WindowExtensions));
            }
            window.Close();
        }
        catch (InvalidOperationException ex)
        {
            NLogger.Debug($"Close Window[{window?.Title}] is not successful! " + ex.Message, nameof(WindowExtensions));
        }
        catch (Exception ex)
        {
            NLogger.Warn($"Close Window[{window?.Title}] is not successful! " + ex.Message, nameof(WindowExtensions));
        }
    }
}
